/*
 * Backs the toolbar actions of a sales-with-inventory spreadsheet form. It finds columns by
 * matching the exact header text in sheet row 1 and keeps their 1-based positions in shared index
 * fields, where -1 means a header was not found. It also rewrites data cells row by row, starting
 * at actualDataStartRow and, in most loops, stopping at the first fully blank row. The round-off
 * action rounds the input columns, recomputes each line amount, then writes a rounded Total and
 * its round-off and shows the grand total. The file also drives the progress bar's text, asks to
 * save on close, and fills customer name and place of supply from a GSTIN map or an alias map.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BusinessEntity;
using BusinessLayer;
using JaldeTix.Helper.Interface;
using log4net;
using Syncfusion.XlsIO;
using System.Runtime.InteropServices.ComTypes;
using Utility;
using Utility.Interface;
using JaldeTix.Security;
using System.Net.NetworkInformation;
using System.Security.Cryptography;

namespace JaldeTix.ECommerce
{
    public partial class SalesWithInventoryForm : Form
    {

        /// <summary>
        /// Runs when a round-off mode is picked from the split button. It shows the chosen text on
        /// the button, finds the Total and Inventory_Amount columns, and normalises the inputs. It
        /// then rebuilds each row's amount, Total and round-off, and updates the grand total label.
        /// </summary>
        private void splitRoundOffButton_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                // The clicked item's text becomes the button caption, so the button shows the mode
                // that later calls read through GetCurrentRoundOffValue.
                string itemText = e.ClickedItem.Text;
                splitRoundOffButton.Text = itemText;

                // An empty used range means there is no header row to scan, so nothing is changed.
                if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                // The header row sets the column count, and that count also bounds the blank-row
                // checks below.
                var columnCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int i = 0; i < columnCount; i++)
                {
                    if ("Total".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        // The loop index is 0-based but sheet ranges are 1-based, so i + 1 is the
                        // Total column. The round-off column is taken to be the one just left of
                        // Total. Example: if Total is the tenth header, i = 9, so totalColumnIndex
                        // = 10 and roundOffColumnIndex = 9.
                        totalColumnIndex = (i + 1);
                        roundOffColumnIndex = i;
                    }
                    if ("Inventory_Amount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryAmountColumnIndex = (i + 1);
                    }
                }

                if(totalColumnIndex == -1)
                {
                    string message = $"Total column does not exists.";
                    ShowErrorMessage(message, true);
                    return;
                }
                if(roundOffColumnIndex == -1)
                {
                    string message = $"RoundOff column does not exists.";
                    ShowErrorMessage(message, true);
                    return;
                }
                if (inventoryAmountColumnIndex == -1)
                {
                    string message = $"Inventory_Amount column does not exists.";
                    ShowErrorMessage(message, true);
                    return;
                }

                // The inputs are rewritten before CalculateInventoryAmount runs, so the amounts
                // are built from the normalised quantity, rate and discount. Rate and discount are
                // rounded to 2 places. Quantity is only passed through GetDecimalCellValue.
                RoundOffColumn("Inventory_Qty");
                RoundOffColumn("Inventory_Rate");
                RoundOffColumn("Discount");
                CalculateInventoryAmount();
                // The loop runs up to and including the grid's RowCount. It still ends early at
                // the first row whose cells from column 1 to the header width are all blank.
                int rowCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                decimal totalAmtInSheet = 0.00m;

                //Skip the initial data rows.
                for (int j = actualDataStartRow; j < (rowCount + 1); j++)
                {
                    //If entire row is blank - whole data is traversed, exit from loop
                    if (salesWithInventorySpreadSheet.ActiveSheet.Range[j, 1, j, columnCount].IsBlank)
                    {
                        break;
                    }

                    // Each row's subtotal adds every column from Inventory_Amount up to, but not
                    // including, the round-off column. Each cell is read through RoundingCellValue
                    // at 2 places. Example: Inventory_Amount at 7 and round-off at 9 means columns
                    // 7 and 8 are added.
                    decimal inventorySubTotal = 0.00m;
                    for (int i = inventoryAmountColumnIndex; i < roundOffColumnIndex; i++)
                    {
                        decimal roundedInventoryAmnt = RoundingCellValue(j, i, 2);
                        inventorySubTotal += roundedInventoryAmnt;
                    }

                    decimal calculatedTotalAmt, calculatedRoundOff;
                    // The subtotal and the current round-off setting go to numberUtility. It
                    // returns the total and the round-off amount through out parameters, and they
                    // are written to Total and to the column left of it.
                    numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), inventorySubTotal, out calculatedTotalAmt, out calculatedRoundOff);
                    salesWithInventorySpreadSheet.ActiveSheet.Range[j, totalColumnIndex].Value = calculatedTotalAmt.ToString();
                    // InvalidateCell makes the grid repaint a cell whose value was set through the
                    // sheet model. The same pairing follows every write in this file.
                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(j, totalColumnIndex);
                    salesWithInventorySpreadSheet.ActiveSheet.Range[j, roundOffColumnIndex].Value = calculatedRoundOff.ToString();
                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(j, roundOffColumnIndex);

                    decimal currentTotalAmt;
                    // The grand total is summed from the Total text just written back to the
                    // sheet. A cell that doesn't parse as a decimal is left out of the sum.
                    if (decimal.TryParse(salesWithInventorySpreadSheet.ActiveSheet.Range[j, totalColumnIndex].Value, out currentTotalAmt))
                    {
                        totalAmtInSheet += currentTotalAmt;
                    }
                }

                // The grand total is formatted as local currency before it goes into the label.
                string totalAmtInSheetLocalCurrencyValue = stringUtility.GetLocalCurrencyData(totalAmtInSheet);
                lblTotalAmount.Text = $"Total Amount: {totalAmtInSheetLocalCurrencyValue}";
            }
            catch (Exception ex)
            {
                // Any failure during the recalculation is logged and shown to the user. Cells
                // updated before the failure keep their new values.
                string message = $"Exception while handling drop down item clicked event of the split round off button. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// When the sheet holds unsaved data, asks whether to save it before the form closes.
        /// </summary>
        private void SalesWithInventoryForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // The check is given the row two above the data start and the data start row
                // itself.
                if (uiHelper.HasWorkSheetUnSavedData(salesWithInventorySpreadSheet, (actualDataStartRow - 2), actualDataStartRow))
                {
                    // Answering No lets the form close without saving. Only a failed save after
                    // Yes stops the close.
                    DialogResult iDialogResult = MessageBox.Show("File contains unsaved data. Do you want to save it?", "Save Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                    if (DialogResult.Yes.Equals(iDialogResult))
                    {
                        //Save the data to excel's file.
                        var saveResult = uiHelper.SaveXlsxFile(salesWithInventorySpreadSheet);
                        if (saveResult)
                        {
                            ShowSuccessMessage("File is saved successfully.");
                        }
                        else
                        {
                            // Cancelling the close keeps the form open, so a failed save does not
                            // lose the data.
                            e.Cancel = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception here is logged and shown, but e.Cancel is not set, so the form
                // still closes.
                string message = $"Exception while handling form closing event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Copies the checkbox state into the doRunTimeChecks field on every change.
        /// </summary>
        private void cbRunTimeChecks_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                doRunTimeChecks = cbRunTimeChecks.Checked;
            }
            catch (Exception ex)
            {
                string message = $"Exception while handling runtime checks checkbox event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Text shown on the progress bar. It is used as the prefix of the count message, or alone
        /// when IsFullMessage is set.
        /// </summary>
        public string ActionName { get; set; }

        /// <summary>
        /// Denominator of the progress text. Once the bar's value reaches it, the text adds a
        /// refreshing notice.
        /// </summary>
        public int TotalRecordsCount { get; set; }

        /// <summary>
        /// When true, the progress bar shows only ActionName, with no record counts.
        /// </summary>
        public bool IsFullMessage { get; set; }

        /// <summary>
        /// Adds to the current progress value. Exceptions are only logged, so a progress update
        /// does not break the operation that reports it.
        /// </summary>
        private void IncrementProgressBarValue(int value)
        {
            try
            {
                progressBar.Value += value;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while incrementing the progress bar value. Exception: {ex.Message}");
            }
        }

        /// <summary>
        /// A null or blank action name keeps the previous ActionName, so callers can restart the
        /// count without relabelling the bar.
        /// </summary>
        private void ResetProgressBarValue(string actionName)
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
                _logger.Error($"Exception while resetting the progress bar value. Exception: {ex.Message}");
            }
        }

        /// <summary>
        /// Builds the progress bar's text on each value change from ActionName, TotalRecordsCount
        /// and IsFullMessage. Example: action "Import", total 50, value 20 gives "Import: 20 out of
        /// 50 records are processed.". At a value of 50 the text also ends with "Refreshing..".
        /// </summary>
        private void progressBar_ValueChanged(object sender, Syncfusion.Windows.Forms.Tools.ProgressBarValueChangedEventArgs e)
        {
            try
            {
                if (IsFullMessage)
                {
                    e.Text = ActionName;
                }
                else
                {
                    // The refreshing suffix appears once the value is equal to or past the total,
                    // so it also shows when the total is 0.
                    if (progressBar.Value < TotalRecordsCount)
                    {
                        e.Text = String.Format("{0}: {1} out of {2} records are processed.", ActionName, progressBar.Value.ToString(), TotalRecordsCount);
                    }
                    else
                    {
                        e.Text = String.Format("{0}: {1} out of {2} records are processed. Refreshing..", ActionName, progressBar.Value.ToString(), TotalRecordsCount);
                    }
                }
                // The event is marked handled once e.Text has been filled in.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while handling progress bar value changed event. Exception: {ex.Message}");
            }
        }

        /// <summary>
        /// Starts a progress run: sets the label, the record total and the message mode, then sets
        /// the bar's maximum to the total and its value to 0.
        /// </summary>
        private void ShowProgressBar(string actionName, int totalRecordsCount, bool isFullMessage = false)
        {
            try
            {
                // These fields are set before the value is reset, so any ValueChanged raised by
                // that reset builds its text from the new action and count.
                ActionName = actionName;
                TotalRecordsCount = totalRecordsCount;
                IsFullMessage = isFullMessage;
                progressBar.Maximum = totalRecordsCount;
                progressBar.Value = 0;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while showing progress bar. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
            }
        }

        /// <summary>
        /// Puts the bar back into its idle state. IsFullMessage is set first so the idle label is
        /// shown alone, without counts.
        /// </summary>
        private void ResetProgressBar()
        {
            try
            {
                IsFullMessage = true;
                ResetProgressBarValue("No Action In Progress.");
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while showing progress bar. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
            }
        }

        /// <summary>
        /// Trims leading and trailing whitespace from every data cell in one named column. Only
        /// Inventory_Name, Customer_Name, Inventory_UOM and Invoice_Number are recognised. Any
        /// other name, or a header missing from the sheet, leaves columnIndex at -1 and nothing is
        /// changed.
        /// </summary>
        private void TrimColumnValues(string columnName)
        {
            try
            {
                if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                if (string.IsNullOrWhiteSpace(columnName))
                {
                    return;
                }

                var columnCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int columnIndex = -1;
                // The first header that matches the requested name wins, because each branch
                // breaks out of the loop.
                for (int i = 0; i < columnCount; i++)
                {
                    if (columnName.Equals("Inventory_Name") && "Inventory_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = (i + 1);
                        break;
                    }
                    else if (columnName.Equals("Customer_Name") && "Customer_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = (i + 1);
                        break;
                    }
                    else if (columnName.Equals("Inventory_UOM") && "Inventory_UOM".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = (i + 1);
                        break;
                    }
                    else if (columnName.Equals("Invoice_Number") && "Invoice_Number".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = (i + 1);
                        break;
                    }
                }

                if (columnIndex != -1)
                {
                    int rowCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    //Skip the initial data rows.
                    for (int k = actualDataStartRow; k < (rowCount + 1); k++)
                    {
                        //If entire row is blank - whole data is traversed, exit from loop
                        if (salesWithInventorySpreadSheet.ActiveSheet.Range[k, 1, k, columnCount].IsBlank)
                        {
                            break;
                        }
                        // The trimmed display text, not the raw value, is written back, so the
                        // cell's shown text becomes its stored value.
                        string inventoryName = salesWithInventorySpreadSheet.ActiveSheet.Range[k, columnIndex].DisplayText;
                        if (inventoryName != null)
                        {
                            salesWithInventorySpreadSheet.ActiveSheet.Range[k, columnIndex].Value = inventoryName.Trim();
                            salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(k, columnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string message = $"Exception while triming inventory name. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Recomputes each row's Inventory_Amount as quantity × rate × (100 − discount) / 100 and
        /// rounds it to 2 places. Example: qty 3, rate 200 and discount 10 give 3 × 200 × 0.9 =
        /// 540.
        /// </summary>
        private void CalculateInventoryAmount()
        {
            try
            {
                // When runtime inventory calculations are turned off, the method logs that and
                // leaves every amount as it is.
                if ((ApplyInventoryCalculationsRunTime == false))
                {
                    _logger.Info($"ApplyInventoryCalculationsRunTime is set to: {ApplyInventoryCalculationsRunTime}. Skip the further processing.");
                    return;
                }

                if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                var columnCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // Column indexes are refreshed here, before the quantity and rate indexes are
                // checked below.
                PopulateInventoryIndex();
                if (inventoryQtyColumnIndex != -1 && inventoryRateColumnIndex != -1)
                {
                    int rowCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    //Skip the initial data rows.
                    for (int k = actualDataStartRow; k < (rowCount + 1); k++)
                    {
                        //If entire row is blank - whole data is traversed, exit from loop
                        if (salesWithInventorySpreadSheet.ActiveSheet.Range[k, 1, k, columnCount].IsBlank)
                        {
                            break;
                        }
                        string inventoryQty = salesWithInventorySpreadSheet.ActiveSheet.Range[k, inventoryQtyColumnIndex].DisplayText;
                        string inventoryRate = salesWithInventorySpreadSheet.ActiveSheet.Range[k, inventoryRateColumnIndex].DisplayText;
                        string discount = salesWithInventorySpreadSheet.ActiveSheet.Range[k, discountColumnIndex].DisplayText;
                        // A blank rate, quantity or discount counts as 0.00. A blank discount
                        // therefore means no discount, and a blank quantity or rate gives an
                        // amount of 0.
                        if (string.IsNullOrWhiteSpace(inventoryRate))
                        {
                            inventoryRate = "0.00";
                        }
                        if (string.IsNullOrWhiteSpace(inventoryQty))
                        {
                            inventoryQty = "0.00";
                        }
                        if (string.IsNullOrWhiteSpace(discount))
                        {
                            discount = "0.00";
                        }
                        decimal inventoryQtyDecimal;
                        decimal inventoryRateDecimal;
                        decimal discountDecimal;
                        // decimal.TryParse uses the current culture. If any of the three values
                        // fails to parse, that row's amount is left unchanged.
                        if (decimal.TryParse(inventoryQty, out inventoryQtyDecimal) && decimal.TryParse(inventoryRate, out inventoryRateDecimal) && decimal.TryParse(discount, out discountDecimal))
                        {
                            decimal inventoryAmount = inventoryQtyDecimal * inventoryRateDecimal * ((new decimal(100) - discountDecimal) / new decimal(100));
                            salesWithInventorySpreadSheet.ActiveSheet.Range[k, inventoryAmountColumnIndex].Value = inventoryAmount.ToString();
                            salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(k, inventoryAmountColumnIndex);
                            // The amount is first written unrounded, then rounded to 2 places
                            // through RoundingCellValue on the same cell.
                            RoundingCellValue(k, inventoryAmountColumnIndex, 2);
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                string message = $"Exception while calculating inventory amount. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }

        }

        /// <summary>
        /// Normalises one numeric input column. Only Inventory_Qty, Inventory_Rate and Discount are
        /// recognised, and any other name changes nothing.
        /// </summary>
        private void RoundOffColumn(string columnName)
        {
            try
            {

                if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                var columnCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int columnIndex = -1;
                for (int i = 0; i < columnCount; i++)
                {
                    if (columnName.Equals("Inventory_Qty") && "Inventory_Qty".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = (i + 1);
                        break;
                    }
                    else if (columnName.Equals("Inventory_Rate") && "Inventory_Rate".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = (i + 1);
                        break;
                    }
                    else if (columnName.Equals("Discount") && "Discount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        columnIndex = (i + 1);
                        break;
                    }
                }

                if (columnIndex != -1)
                {
                    int rowCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    //Skip the initial data rows.
                    for (int k = actualDataStartRow; k < (rowCount + 1); k++)
                    {
                        //If entire row is blank - whole data is traversed, exit from loop
                        if (salesWithInventorySpreadSheet.ActiveSheet.Range[k, 1, k, columnCount].IsBlank)
                        {
                            break;
                        }
                        string cellValue = salesWithInventorySpreadSheet.ActiveSheet.Range[k, columnIndex].DisplayText;
                        // A cell is rewritten if either its value or its display text is not
                        // blank. Fully empty cells stay empty rather than becoming 0.
                        if (!string.IsNullOrWhiteSpace(salesWithInventorySpreadSheet.ActiveSheet.Range[k, columnIndex].Value) || !string.IsNullOrWhiteSpace(cellValue))
                        {
                            Decimal totalAmount;
                            totalAmount = new decimal();
                            // Quantity is only read as a decimal and written back as is. Rate and
                            // discount are rounded to 2 places.
                            if ("Inventory_Qty".Equals(columnName))
                            {
                                    totalAmount = GetDecimalCellValue(k, columnIndex);
                            }
                            else
                            {
                                totalAmount = RoundingCellValue(k, columnIndex, 2);
                            }
                            salesWithInventorySpreadSheet.ActiveSheet.Range[k, columnIndex].Value = totalAmount.ToString();
                            salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(k, columnIndex);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                string message = $"Exception while rounding off inventory qty. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Scans the header row once and records the 1-based position of every header this form
        /// knows. The match is exact, including case and the spacing of each header text.
        /// </summary>
        private void SetColumnIndex()
        {
            try
            {
                var columnCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // There is no break, so if a header appears twice the later column overwrites the
                // index. A header that is absent leaves its field as it was.
                for (int i = 0; i < columnCount; i++)
                {
                    if ("Voucher_Type".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        salesChildVoucherTypeColumnIndex = (i + 1);
                    }
                    if ("Invoice_Date".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        invoiceDateColumnIndex = (i + 1);
                    }
                    if ("Invoice_Number".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        invoiceNumberColumnIndex = (i + 1);
                    }
                    if ("Order_Date".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        orderDateColumnIndex = (i + 1);
                    }
                    if ("Order_Number".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        orderNumberColumnIndex = (i + 1);
                    }
                    if ("Customer_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        customerNameColumnIndex = (i + 1);
                    }
                    if ("Customer_GSTIN".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        customerGstInColumnIndex = (i + 1);
                    }
                    if ("Place_of_Supply".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        placeOfSupplyColumnIndex = (i + 1);
                    }
                    if ("Buyer Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        buyerNameColumnIndex = (i + 1);
                    }
                    if ("Buyer_Address1".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        buyerAddress1ColumnIndex = (i + 1);
                    }
                    if ("Buyer_Address2".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        buyerAddress2ColumnIndex = (i + 1);
                    }
                    if ("Narration".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        narrationColumnIndex = (i + 1);
                    }
                    if ("Sales_Ledger_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        salesLedgerNameColumnIndex = (i + 1);
                    }
                    if ("Inventory_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryNameColumnIndex = (i + 1);
                    }
                    if ("Inventory_Qty".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryQtyColumnIndex = (i + 1);
                    }
                    if ("Inventory_Rate".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryRateColumnIndex = (i + 1);
                    }
                    if ("Inventory_UOM".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryUnitOfMeasurementColumnIndex = (i + 1);
                    }
                    if ("Discount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        discountColumnIndex = (i + 1);
                    }
                    if ("Inventory_Amount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryAmountColumnIndex = (i + 1);
                    }
                    if ("Status".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        statusColumnIndex = (i + 1);
                    }
                    if ("StatusComments".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        statusCommentsColumnIndex = (i + 1);
                    }
                    if ("Total".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        // As in the round-off handler, the round-off column is taken to be the one
                        // directly left of Total.
                        totalColumnIndex = (i + 1);
                        roundOffColumnIndex = i;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting column index. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                // The exception is rethrown after logging, so callers cannot go on with half-set
                // indexes.
                throw;
            }
        }

        /// <summary>
        /// Builds a map from customer name to GSTIN out of the sheet's own rows. Rows missing
        /// either value are skipped. When a name appears on several rows, the GSTIN on the later
        /// row replaces the earlier one.
        /// </summary>
        private Dictionary<string, string> PopulateCustomerGstInMapFromSheet()
        {
            try
            {
                Dictionary<string, string> resultMap = new Dictionary<string, string>();
                int rowCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    var columnCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    // The else-if lets one header set only one of the two indexes. The header scan
                    // runs only when the grid has rows.
                    for (int i = 0; i < columnCount; i++)
                    {
                        if ("Customer_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            customerNameColumnIndex = (i + 1);
                        }
                        else if ("Customer_GSTIN".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            customerGstInColumnIndex = (i + 1);
                        }
                    }
                }
                // If either column is absent, the method returns an empty map.
                if(customerGstInColumnIndex != -1 && customerNameColumnIndex != -1)
                {
                    int columnCountIndex = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    // This loop is bounded by k < rowCount, and it still stops at the first fully
                    // blank row.
                    for (int k = actualDataStartRow; k < rowCount; k++)
                    {
                        //If entire row is blank - whole data is traversed, exit from loop
                        if (salesWithInventorySpreadSheet.ActiveSheet.Range[k, 1, k, columnCountIndex].IsBlank)
                        {
                            break;
                        }
                        string customerName = salesWithInventorySpreadSheet.ActiveSheet.Range[k, customerNameColumnIndex].Value;
                        string customerGstIn = salesWithInventorySpreadSheet.ActiveSheet.Range[k, customerGstInColumnIndex].Value;

                        if (!string.IsNullOrWhiteSpace(customerName) && !string.IsNullOrWhiteSpace(customerGstIn)) 
                        { 
                            resultMap[customerName] = customerGstIn;
                        }
                    }
                }

                return resultMap;
            }
            catch (Exception ex)
            {
                string message = $"Exception while populating customer GSTIN map from Sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                // The exception is rethrown after logging, so the caller decides how to report it.
                throw;
            }

        }

        /// <summary>
        /// Overwrites customer name and place of supply in each data row with the ledger found for
        /// that row's GSTIN in GSTINToCustomerMap. Rows whose GSTIN is not in the map, or maps to
        /// null, are left as they are.
        /// </summary>
        private void PopulateCustomerDetailFromGSTIN()
        {
            try
            {

                int rowCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    var columnCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < columnCount; i++)
                    {
                        if ("Customer_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            customerNameColumnIndex = (i + 1);
                        }
                        else if ("Customer_GSTIN".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            customerGstInColumnIndex = (i + 1);
                        }
                        else if ("Place_of_Supply".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            placeOfSupplyColumnIndex = (i + 1);
                        }
                    }

                    // All three columns must exist, otherwise no row is touched.
                    if(customerNameColumnIndex != -1 && customerGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1) 
                    { 
                        // No blank-row check is made here, so every row from the data start up to
                        // RowCount − 1 is looked up.
                        for (int rowIndex = actualDataStartRow; rowIndex < rowCount; rowIndex++)
                        {
                            string customerGstin = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value;

                            if (GSTINToCustomerMap.ContainsKey(customerGstin) && GSTINToCustomerMap[customerGstin] != null)
                            {
                                Ledger custLedger = GSTINToCustomerMap[customerGstin];
                                // A ledger with a blank name clears the customer name cell rather
                                // than keeping the old name. The State field is handled the same
                                // way for place of supply.
                                if (!string.IsNullOrWhiteSpace(custLedger.Name))
                                {
                                    salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].Value = custLedger.Name;
                                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerNameColumnIndex);
                                }
                                else
                                {
                                    salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].Value = string.Empty;
                                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerNameColumnIndex);
                                }
                                if (!string.IsNullOrWhiteSpace(custLedger.State))
                                {
                                    salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = custLedger.State;
                                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                                }
                                else
                                {
                                    salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                                }
                            }

                        }
                    }
                }

            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting customer name from GSTIN. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Replaces CustomerAliasNameMap with the sales party alias lookup loaded through LedgerBL.
        /// </summary>
        private void PopulateCustomerAliasNameMap()
        {
            try
            {
                CustomerAliasNameMap = new LedgerBL().GetSalesPartyNameLedgersWithAliasName();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populatig customer name from alias. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }        

        /// <summary>
        /// Replaces each customer name that is an alias key with the name it maps to, skipping
        /// blank targets.
        /// </summary>
        private void SetCustomerNameFromAliasName()
        {
            try
            {
                int rowCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    var columnCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for(int i = 0; i < columnCount; i++)
                    {
                        // The first Customer_Name header wins here because of the break. This
                        // differs from SetColumnIndex, where the last one wins.
                        if ("Customer_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            customerNameColumnIndex = (i + 1);
                            break;
                        }
                    }
                    if(customerNameColumnIndex != -1)
                    {
                        // The alias map is loaded only when it is missing or empty, so later runs
                        // reuse the loaded map until it is replaced.
                        if(CustomerAliasNameMap == null || !CustomerAliasNameMap.Any())
                        {
                            PopulateCustomerAliasNameMap();
                        }
                        // If loading still leaves the map empty, no cell is changed.
                        if(CustomerAliasNameMap != null && CustomerAliasNameMap.Any())
                        { 
                            for (int rowIndex = actualDataStartRow; rowIndex < rowCount; rowIndex++)
                            {
                                string customerName = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].Value;

                                if (CustomerAliasNameMap.ContainsKey(customerName))
                                {
                                    string mappedCustomerName = CustomerAliasNameMap[customerName];
                                    if (!string.IsNullOrWhiteSpace(mappedCustomerName))
                                    {
                                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].Value = mappedCustomerName;
                                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerNameColumnIndex);
                                    }
                                }

                            }
                        }
                    }
                }
                // The success message is shown whenever no exception occurs, including when no
                // column or alias matched.
                ShowSuccessMessage("Customer Name is successfully set from Alias Name.");
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting customer name from alias name. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Handles the generic actions split button. It shows the chosen item as the button caption
        /// and runs the matching action. Item texts not listed in the switch do nothing.
        /// </summary>
        private void splitGenericActoions_DropDowItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {
            try
            {
                string itemText = e.ClickedItem.Text;
                splitGenericActoions.Text = itemText;
                switch (itemText)
                {
                    case "Load Failed Entries":
                        ReloadFailedEntries();
                        break;
                    // The success message is shown only if both the clear and the repopulate calls
                    // return without throwing.
                    case "Refresh Ledgers":
                        ClearRequiredLedgers();
                        PopulateRequiredLedgers();
                        ShowSuccessMessage("Ledgers are refreshed successfully.");
                        break;
                    case "Set Customer Detail From GSTIN":
                        // The helpers called here rethrow their exceptions, so a failure in any
                        // action ends in the catch below, where it is logged and shown.
                        PopulateCustomerDetailFromGSTIN();
                        break;
                    case "Set Customer Name From Alias Name":
                        SetCustomerNameFromAliasName();
                        break;
                    case "Set Inventory Name From Alias Name":
                        SetInventoryNameFromAliasName();
                        break;
                    case "Set Place Of Supply From GSTIN":
                        PopulatePlaceOfSupplyFromGSTIN();
                        break;

                }

            }
            catch (Exception ex)
            {
                string message = $"Exception while handling drop down item clicked event of the split generic actions button. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

    }
}
