/*
 * Spreadsheet actions for the sales-with-inventory form. They compute each row's inventory amount
 * from quantity, rate and discount, round a chosen numeric column, build a customer-name-to-GSTIN
 * map from the sheet, and fill customer name and place of supply from a GSTIN lookup map. Three of
 * the routines find their columns by matching header text in row 1 and turn the zero-based
 * position into a 1-based sheet index. All of them walk data rows starting at actualDataStartRow.
 * Each cell write is followed by InvalidateCell on the active grid so the changed cell repaints,
 * and the split-button handler routes menu choices to these routines and to ledger refresh or
 * failed-entry reload.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Forms.Spreadsheet;
using Newtonsoft.Json;
using ZohoBusinessLayer;
using BusinessEntity;
using Utility;

namespace JaldeTix
{
    public partial class ZohoSalesWithInventoryForm : Form
    {
        /// <summary>
        /// Recomputes the amount column for each data row as quantity times rate less a percentage
        /// discount, and stops at the first fully blank row. Failures are logged and shown to the
        /// user rather than rethrown, so callers carry on after an error.
        /// </summary>
        private void CalculateInventoryAmount()
        {
            try
            {
                // An empty used range means there is no header row to take a column count from, so
                // nothing is done.
                if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                // Width of the header row, used to test whether an entire data row is blank.
                int columnCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // Runs before the quantity and rate index fields are tested against -1, the value
                // used in this class for a column that was not found.
                PopulateInventoryIndex();

                if (inventoryQtyColumnIndex != -1 && inventoryRateColumnIndex != -1)
                {
                    int rowCount = this.salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    // The bound rowCount + 1 makes rowCount itself the last row visited, matching
                    // 1-based sheet rows.
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                    {
                        // A row whose cells from column 1 to the header width are all empty ends
                        // the data block, and rows after it are not processed.
                        bool isRowBlank = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank;
                        if (isRowBlank)
                        {
                            break;
                        }
                        // DisplayText is read, so values are parsed as they appear in the grid
                        // rather than as stored.
                        string inventoryQty = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.inventoryQtyColumnIndex].DisplayText;
                        string inventoryRate = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.inventoryRateColumnIndex].DisplayText;
                        string discount = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.discountColumnIndex].DisplayText;

                        // Blank cells count as zero, so an empty rate or quantity gives an amount
                        // of 0 and an empty discount means no discount.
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

                        bool qtyParsed = decimal.TryParse(inventoryQty, out decimal inventoryQtyDecimal);
                        bool rateParsed = decimal.TryParse(inventoryRate, out decimal inventoryRateDecimal);
                        bool discountParsed = decimal.TryParse(discount, out decimal discountDecimal);

                        // If any of the three texts is not a valid decimal, the row's amount cell
                        // is left as it was.
                        if (qtyParsed && rateParsed && discountParsed)
                        {
                            // Example: qty 3, rate 50 and discount 10 give 3 × 50 × (90 / 100) =
                            // 135. A discount above 100 yields a negative amount.
                            decimal inventoryAmountDecimal = inventoryQtyDecimal * inventoryRateDecimal * ((new decimal(100) - discountDecimal) / new decimal(100));
                            salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.inventoryAmountColumnIndex].Value = inventoryAmountDecimal.ToString();
                            this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.inventoryAmountColumnIndex);

                            // The freshly written amount is then rounded to 2 decimal places in
                            // place.
                            RoundingCellValue(rowIndex, this.inventoryAmountColumnIndex, 2);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while calculating inventory amount. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Normalises one numeric column, found by its header in row 1, across all data rows. Only
        /// "Inventory_Qty", "Inventory_Rate" and "Discount" are recognised. Any other name leaves
        /// columnIndex at -1, and nothing changes.
        /// </summary>
        private void RoundOffColumn(string columnName)
        {
            try
            {
                if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int columnCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int columnIndex = -1;
                // Columns[i] is zero-based while Range is 1-based, hence i + 1 as the stored
                // index.
                for (int i = 0; i < columnCount; i++)
                {
                    if (columnName.Equals("Inventory_Qty"))
                    {
                        string columnValue = salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText;
                        if ("Inventory_Qty".Equals(columnValue))
                        {
                            columnIndex = i + 1;
                            break;
                        }
                    }
                    else if (columnName.Equals("Inventory_Rate"))
                    {
                        string columnValue = salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText;
                        if ("Inventory_Rate".Equals(columnValue))
                        {
                            columnIndex = i + 1;
                            break;
                        }
                    }
                    else if (columnName.Equals("Discount"))
                    {
                        string columnValue = salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText;
                        if ("Discount".Equals(columnValue))
                        {
                            columnIndex = i + 1;
                            break;
                        }
                    }
                }
                if (columnIndex != -1)
                {
                    int rowCount = this.salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                    {
                        bool isRowBlank = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank;
                        if (isRowBlank)
                        {
                            break;
                        }
                        string cellValue = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                        // Cells empty in both stored value and display text are skipped so they
                        // stay blank instead of becoming 0.
                        if (string.IsNullOrWhiteSpace(salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value) && string.IsNullOrWhiteSpace(cellValue))
                        {
                            continue;
                        }
                        decimal value = 0;
                        // Quantity goes through GetDecimalCellValue, while rate and discount are
                        // rounded to 2 decimals. Either way the result is written back as text.
                        if ("Inventory_Qty".Equals(columnName))
                        {
                            value = GetDecimalCellValue(rowIndex, columnIndex);
                        }
                        else
                        {
                            value = RoundingCellValue(rowIndex, columnIndex, 2);
                        }
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = value.ToString();
                        this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                // The same message text is used whichever column was being rounded.
                string errorMessage = "Exception while rounding off inventory qty. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Builds a map keyed by customer name with the GSTIN as value, from rows that have both
        /// filled in. When a name repeats, the GSTIN from the last such row wins.
        /// </summary>
        private Dictionary<string/*CustomerName*/, string/*CustomerGSTIN*/> PopulateCustomerGstInMapFromSheet()
        {
            try
            {
                Dictionary<string, string> customerGSTToName = new Dictionary<string, string>();
                int rowCount = this.salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                // Header lookup only runs when the grid has rows. A header not found leaves its
                // index field with whatever value it held before, and these fields are shared with
                // PopulateCustomerDetailFromGSTIN.
                if (rowCount > 0)
                {
                    int columnCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < columnCount; i++)
                    {
                        string columnValue = salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText;
                        if ("Customer_Name".Equals(columnValue))
                        {
                            customerNameColumnIndex = i + 1;
                        }
                        else if ("Customer_GSTIN".Equals(columnValue))
                        {
                            customerGstInColumnIndex = i + 1;
                        }
                    }
                }
                if (customerGstInColumnIndex != -1 && customerNameColumnIndex != -1)
                {
                    int columnCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    // Unlike the amount and rounding loops, this bound excludes rowCount itself.
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount; rowIndex++)
                    {
                        bool isRowBlank = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank;
                        if (isRowBlank)
                        {
                            break;
                        }
                        string customerName = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.customerNameColumnIndex].Value;
                        string gstIn = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.customerGstInColumnIndex].Value;

                        // Rows missing either the name or the GSTIN are not added.
                        if (!string.IsNullOrWhiteSpace(customerName) && !string.IsNullOrWhiteSpace(gstIn))
                        {
                            customerGSTToName[customerName] = gstIn;
                        }
                    }
                }
                return customerGSTToName;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating customer GSTIN map from Sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // Rethrown after logging, so the caller decides how to report it.
                throw;
            }
        }


        /// <summary>
        /// Overwrites customer name and place of supply on each row whose GSTIN is a key in
        /// GSTINToCustomerMap with a non-null Ledger. Rows with unknown GSTINs are left untouched.
        /// </summary>
        private void PopulateCustomerDetailFromGSTIN()
        {
            try
            {
                int rowCount = this.salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    int columnCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < columnCount; i++)
                    {
                        string columnValue = salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText;
                        if ("Customer_Name".Equals(columnValue))
                        {
                            customerNameColumnIndex = i + 1;
                        }
                        else if ("Customer_GSTIN".Equals(columnValue))
                        {
                            customerGstInColumnIndex = i + 1;
                        }
                        else if ("Place_of_Supply".Equals(columnValue))
                        {
                            placeOfSupplyColumnIndex = i + 1;
                        }
                    }
                    // All three columns must have an index, otherwise no row is changed.
                    if (customerNameColumnIndex != -1 && customerGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1)
                    {
                        // There is no blank-row check here, so every row from actualDataStartRow
                        // to rowCount - 1 is visited.
                        for (int rowIndex = actualDataStartRow; rowIndex < rowCount; rowIndex++)
                        {
                            string gstIn = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.customerGstInColumnIndex].Value;
                            if (this.GSTINToCustomerMap.ContainsKey(gstIn) && this.GSTINToCustomerMap[gstIn] != null)
                            {
                                Ledger customer = this.GSTINToCustomerMap[gstIn];
                                // An empty Ledger name or state clears the cell rather than
                                // keeping the old text, so the row mirrors the ledger.
                                if (!string.IsNullOrWhiteSpace(customer.Name))
                                {
                                    salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.customerNameColumnIndex].Value = customer.Name;
                                    this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.customerNameColumnIndex);
                                }
                                else
                                {
                                    salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.customerNameColumnIndex].Value = string.Empty;
                                    this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.customerNameColumnIndex);
                                }
                                if (!string.IsNullOrWhiteSpace(customer.State))
                                {
                                    salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.placeOfSupplyColumnIndex].Value = customer.State;
                                    this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.placeOfSupplyColumnIndex);
                                }
                                else
                                {
                                    salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.placeOfSupplyColumnIndex].Value = string.Empty;
                                    this.salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, this.placeOfSupplyColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting customer name from GSTIN. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // Rethrown; the split-button handler catches it and reports it to the user.
                throw;
            }
        }

        /// <summary>
        /// Handles a choice from the split-button menu. The button's text is set to the chosen
        /// item, then the matching action runs; unrecognised text does nothing beyond the text
        /// change.
        /// </summary>
        private void splitGenericActoions_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                var itemText = e.ClickedItem.Text;
                splitGenericActoions.Text = itemText;
                switch (itemText)
                {
                    case "Load Failed Entries":
                        ReloadFailedEntries();
                        break;

                    case "Refresh Ledgers":
                        // Ledgers are cleared before repopulating. The success message appears
                        // only if neither call throws.
                        ClearRequiredLedgers();
                        PopulateRequiredLedgers();
                        ShowSuccessMessage("Ledgers are refreshed successfully.");
                        break;

                    case "Set Customer Detail From GSTIN":
                        PopulateCustomerDetailFromGSTIN();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Catches errors from any action, including those rethrown by
                // PopulateCustomerDetailFromGSTIN, then logs them and shows them in the form.
                string exceptionMessage = "Exception while handling drop down item clicked event of the split generic actions button. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created components. They are disposed only on an explicit
            // Dispose call, not when disposing is false during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
