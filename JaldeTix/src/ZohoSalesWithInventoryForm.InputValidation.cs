/*
 * Checks the sales-with-inventory grid before upload, marks each bad cell with a comment, and
 * manages the Zoho ledger lists those checks compare against. PopulateRequiredLedgers fills
 * ledgersMap from business-layer calls, and ClearRequiredLedgers removes the same keys so the next
 * populate fetches them again. SetPreProcessors creates the loader, uploader and validator.
 * ValidateInputDataAndSetError stores header positions in the shared column-index fields, checks
 * every data row, then calls ValidationInputLedgers for name checks against ledgersMap and the
 * loader's tax ledgers. SetSalesLedgerNameDropdownValues writes sales ledger names into a hidden
 * sheet of the template workbook and binds a dropdown to them. Every method except
 * ShowSuccessMessage logs any exception and rethrows it.
 */
using log4net;
using PreProcessorLoader.Interface;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Forms.Spreadsheet;
using PreProcessorLoader;
using Utility;
using ZohoBusinessLayer;
using ZohoBusinessLayer.Interface;
using BusinessEntity;
using BusinessEntity.Interface;
using PreProcessorUploader;
using ZohoResponseEntity;
using PreProcessorUploader.Validator;

namespace JaldeTix
{
    /// <summary>
    /// This class acts as a form class for executing actions after clicking on import sales with inventory button.
    /// </summary>
    /// <seealso cref="System.Windows.Forms.Form" />
    public partial class ZohoSalesWithInventoryForm : Form
    {
        /// <summary>
        /// Validates the input data and sets the error to the invalid cell.
        /// </summary>
        /// <param name="errorMessage">The error message.</param>
        private bool ValidateInputDataAndSetError(out string errorMessage)
        {
            // Any exception from the grid, the header scan or the ledger check is logged and
            // rethrown, so callers must handle exceptions as well as the returned flag.
            try
            {
                // isValid starts true and is only ever cleared. The row checks keep going after a
                // failure, so every bad cell in the sheet is marked in one pass instead of
                // stopping at the first.
                bool isValid = true;
                // On success errorMessage stays empty. On a data failure it holds one generic text
                // rather than a per-cell list, because the details live in the cell comments.
                errorMessage = string.Empty;

                // Indexes are reset to -1 on every run so a column removed since the last check is
                // reported as missing. Place_of_Supply is not reset here.
                customerNameColumnIndex = -1;
                invoiceNumberColumnIndex = -1;
                customerGstInColumnIndex = -1;
                statusColumnIndex = -1;
                statusCommentsColumnIndex = -1;
                salesLedgerNameColumnIndex = -1;
                totalColumnIndex = -1;
                inventoryAmountColumnIndex = -1;
                roundOffColumnIndex = -1;
                invoiceDateColumnIndex = -1;
                narrationColumnIndex = -1;
                inventoryQtyColumnIndex = -1;
                inventoryRateColumnIndex = -1;
                discountColumnIndex = -1;
                inventoryNameColumnIndex = -1;
                inventoryUnitOfMeasurementColumnIndex = -1;
                salesChildVoucherTypeColumnIndex = -1;

                // A grid with fewer rows than actualDataStartRow - 1 cannot reach the row just
                // above the first data row, so it is rejected at once. For example, with
                // actualDataStartRow = 3 a grid of 1 row fails, while a grid of 2 rows goes on.
                if (salesWithInventorySpreadSheet.ActiveGrid.RowCount < actualDataStartRow - 1)
                {
                    errorMessage = "Sales sheet is invalid and has does not have column values.";
                    return false;
                }

                // A sheet with an empty used range counts as valid rather than as missing columns,
                // and the ledger check is skipped too.
                if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Length == 0)
                {
                    return isValid;
                }

                // The header width is taken from the entry at index 1 of the used range's row
                // array. The same count bounds both the header scan and the blank-row test below.
                int columnCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                // Each header cell is compared exactly and case-sensitively, so "customer_name" or
                // a name with a trailing space is not found. If the same header appears twice, the
                // later column wins because the scan keeps going and overwrites the index.
                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    // Columns is zero-based here, while the Range[row, column] lookups later are
                    // one-based, which is why every stored index adds 1. A header in the first
                    // column (index 0) is stored as 1.
                    if ("Customer_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        customerNameColumnIndex = columnIndex + 1;
                        continue;
                    }

                    // Customer_GSTIN and Place_of_Supply are located but have no missing-column
                    // check below, so a sheet without them still passes this stage.
                    if ("Customer_GSTIN".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        customerGstInColumnIndex = columnIndex + 1;
                        continue;
                    }

                    if ("Place_of_Supply".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        placeOfSupplyColumnIndex = columnIndex + 1;
                        continue;
                    }

                    if ("Sales_Ledger_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        salesLedgerNameColumnIndex = columnIndex + 1;
                        continue;
                    }

                    if ("Status".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        statusColumnIndex = columnIndex + 1;
                        continue;
                    }

                    if ("StatusComments".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        statusCommentsColumnIndex = columnIndex + 1;
                        continue;
                    }

                    // Total also sets roundOffColumnIndex to the one-based index of the column
                    // just left of Total. For example, Total at zero-based 12 gives
                    // totalColumnIndex 13 and roundOffColumnIndex 12, which is the cell
                    // immediately before Total. No header named RoundOff is looked up.
                    if ("Total".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        totalColumnIndex = columnIndex + 1;
                        roundOffColumnIndex = columnIndex;
                        continue;
                    }

                    if ("Inventory_Amount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryAmountColumnIndex = columnIndex + 1;
                        continue;
                    }

                    if ("Inventory_Rate".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryRateColumnIndex = columnIndex + 1;
                        continue;
                    }

                    if ("Inventory_Qty".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryQtyColumnIndex = columnIndex + 1;
                        continue;
                    }

                    if ("Discount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        discountColumnIndex = columnIndex + 1;
                        continue;
                    }

                    if ("Invoice_Date".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        invoiceDateColumnIndex = columnIndex + 1;
                        continue;
                    }

                    if ("Invoice_Number".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        invoiceNumberColumnIndex = columnIndex + 1;
                        continue;
                    }

                    if ("Narration".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        narrationColumnIndex = columnIndex + 1;
                        continue;
                    }

                    if ("Inventory_Name".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryNameColumnIndex = columnIndex + 1;
                        continue;
                    }

                    if ("Inventory_UOM".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryUnitOfMeasurementColumnIndex = columnIndex + 1;
                        continue;
                    }
                    if ("Voucher_Type".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        salesChildVoucherTypeColumnIndex = columnIndex + 1;
                        continue;
                    }
                }

                // Required columns are checked in a fixed order and only the first missing one is
                // reported. A sheet lacking several columns therefore needs one run per missing
                // column to find them all.
                if (customerNameColumnIndex == -1)
                {
                    errorMessage = "Customer_Name column does not exists.";
                    return false;
                }

                if (salesLedgerNameColumnIndex == -1)
                {
                    errorMessage = "Sales_Ledger_Name column does not exists.";
                    return false;
                }

                if (statusColumnIndex == -1)
                {
                    errorMessage = "Status column does not exists.";
                    return false;
                }

                if (statusCommentsColumnIndex == -1)
                {
                    errorMessage = "StatusComments column does not exists.";
                    return false;
                }

                if (totalColumnIndex == -1)
                {
                    errorMessage = "Total column does not exists.";
                    return false;
                }

                if (inventoryAmountColumnIndex == -1)
                {
                    errorMessage = "Inventory_Amount column does not exists.";
                    return false;
                }

                if (inventoryQtyColumnIndex == -1)
                {
                    errorMessage = "Inventory_Qty column does not exists.";
                    return false;
                }

                if (inventoryRateColumnIndex == -1)
                {
                    errorMessage = "Inventory_Rate column does not exists.";
                    return false;
                }

                if (discountColumnIndex == -1)
                {
                    errorMessage = "Discount column does not exists";
                    return false;
                }

                if (roundOffColumnIndex == -1)
                {
                    errorMessage = "RoundOff column does not exists.";
                    return false;
                }

                if (invoiceDateColumnIndex == -1)
                {
                    errorMessage = "Invoice_Date column does not exists.";
                    return false;
                }

                if (invoiceNumberColumnIndex == -1)
                {
                    errorMessage = "Invoice_Number column does not exists";
                    return false;
                }

                if (narrationColumnIndex == -1)
                {
                    errorMessage = "Narration column does not exists.";
                    return false;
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

                if (salesChildVoucherTypeColumnIndex == -1)
                {
                    errorMessage = "Voucher_Type column does not exists.";
                    return false;
                }

                // Data rows run from actualDataStartRow to RowCount inclusive (the + 1 in the
                // bound), matching the one-based Range indexing.
                var rowCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                {
                    // The first row whose cells from column 1 to columnCount are all blank ends
                    // the scan. Rows placed after such a gap are neither validated nor flagged.
                    if (salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank)
                    {
                        break;
                    }

                    // Each failed check follows the same pattern: it attaches a comment with the
                    // reason to the cell, invalidates that grid cell so it is redrawn, sets the
                    // shared summary message and clears isValid. Only blankness is tested here;
                    // the date text itself is not parsed.
                    if (string.IsNullOrWhiteSpace(salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, invoiceDateColumnIndex].DisplayText))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, invoiceDateColumnIndex].AddComment().Text = "Invoice Date is not at per DD-MMM-YY format.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, invoiceDateColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    if (string.IsNullOrWhiteSpace(salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, invoiceNumberColumnIndex].DisplayText))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, invoiceNumberColumnIndex].AddComment().Text = "Kindly provide valid Invoice Number.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, invoiceNumberColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    //Check for customer name is blank
                    if (string.IsNullOrWhiteSpace(salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].DisplayText))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].AddComment().Text = "Kindly select valid customer name.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    //Check for sales ledger name is blank
                    if (string.IsNullOrWhiteSpace(salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, salesLedgerNameColumnIndex].DisplayText))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, salesLedgerNameColumnIndex].AddComment().Text = "Kindly select valid sales ledger name.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, salesLedgerNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    //Check for inventory name is blank
                    if (string.IsNullOrWhiteSpace(salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].DisplayText))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].AddComment().Text = "Kindly provide valid inventory name.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    //Check for inventory unit of measurement is blank
                    if (string.IsNullOrWhiteSpace(salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].DisplayText))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].AddComment().Text = "Kindly provide valid inventory unit of measurement.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryUnitOfMeasurementColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    //Check for sales child voucher type is blank
                    if (string.IsNullOrWhiteSpace(salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, salesChildVoucherTypeColumnIndex].DisplayText))
                    {

                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, salesChildVoucherTypeColumnIndex].AddComment().Text = "Kindly provide valid voucher type.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, salesChildVoucherTypeColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    //Validate inventory name
                    var inventoryName = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].DisplayText;
                    var inventoryUnitOfMeasurement = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].DisplayText;

                    // The lookup item is built from the cell's name and unit, with an empty string
                    // and zero for the other two arguments. stockItems.Contains decides a match by
                    // whatever equality StockItem defines, so changing that equality changes which
                    // rows pass. invalidInventoryItems gets one Add for each failing row.
                    StockItem stockItem = new StockItem(inventoryName, inventoryUnitOfMeasurement, "", decimal.Zero);
                    if (!string.IsNullOrWhiteSpace(inventoryName) && !stockItems.Contains(stockItem))
                    {
                        invalidInventoryItems.Add(stockItem);
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].AddComment().Text = "Inventory does not exists in Zoho.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    // Validate Voucher type:
                    var voucherType = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, salesChildVoucherTypeColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(voucherType) && !salesChildVoucherTypes.Contains(voucherType))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, salesChildVoucherTypeColumnIndex].AddComment().Text = "Voucher Type does not exists in Zoho.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, salesChildVoucherTypeColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    // Only a blank Status or the exact text NotStarted is accepted. Any other
                    // text, including different casing such as notstarted, is flagged.
                    var status = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(status) && !"NotStarted".Equals(status))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].AddComment().Text = "Status value is incorrect. It should be NotStarted or blank.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    // totalValue stays zero when the cell is blank or cannot be parsed, and the
                    // sum comparison below still runs, so such a row can also get a mismatch
                    // comment. decimal.TryParse uses the current culture, so separators follow the
                    // machine's regional settings.
                    var totalValueAsText = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].DisplayText;
                    decimal totalValue = default(decimal);
                    if (string.IsNullOrWhiteSpace(totalValueAsText))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].AddComment().Text = "Total value can not be blank.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }
                    else if (!decimal.TryParse(totalValueAsText, out totalValue))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].AddComment().Text = "Total value is not a valid decimal.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    // The sum covers every column from Inventory_Amount up to, but not including,
                    // Total, each rounded to two places by RoundingCellValue, so every column
                    // between them is treated as an amount. For example, with Inventory_Amount at
                    // 8 and Total at 12, columns 8, 9, 10 and 11 are added. If Total sits left of
                    // Inventory_Amount, the loop runs zero times and the sum is 0.
                    decimal creditAmountSum = default(decimal);
                    for (int columnIndex = inventoryAmountColumnIndex; columnIndex < totalColumnIndex; columnIndex++)
                    {
                        decimal value = RoundingCellValue(rowIndex, columnIndex, 2);
                        creditAmountSum += value;
                    }

                    // The match must be exact, with no tolerance. For example, amounts of 100.00,
                    // 9.00, 9.00 and -0.01 sum to 117.99, so a Total of 117.99 passes while 118 is
                    // flagged and the comment shows the computed sum.
                    if (totalValue - creditAmountSum != default(decimal))
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].AddComment().Text = string.Format("Total value is not matching. Total credit amount is: {0}", creditAmountSum.ToString());
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }
                }

                // The ledger-name checks run even when row checks already failed, so all bad names
                // are marked in the same pass. ValidationInputLedgers never sets a message, which
                // is why errorMessage is assigned here.
                if (!ValidationInputLedgers())
                {
                    errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                    isValid = false;
                }

                return isValid;
            }
            catch (Exception ex)
            {
                // The bare throw rethrows the same exception with its original stack trace after
                // the detail is logged.
                _logger.Error("Exception while marking error for invalid input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }


        /// <summary>
        /// Validations the input ledgers.
        /// </summary>
        /// <returns></returns>
        private bool ValidationInputLedgers()
        {
            try
            {
                // The expected tax-ledger names come from PreProcessorLoader, so SetPreProcessors
                // must have run before this method. The loader's input ledgers must include a
                // TaxLedger entry.
                List<string> inputTaxLedgers = PreProcessorLoader
                                                .GetInputLedgers()["TaxLedger"]
                                               .ToList();

                // ledgersMap must already hold TaxLedger, SalesAndExpenseLedger and
                // SalesPartyNameLedgers, as filled by PopulateRequiredLedgers. Only the Name of
                // each entry is used in the comparisons.
                List<string> existingTaxLedgers = ledgersMap["TaxLedger"]
                                                    .Select(l => l.Name)
                                                    .ToList();

                // Sales ledger names in the sheet are checked against the SalesAndExpenseLedger
                // list. That is a different key from the SalesLedger list that feeds the dropdown.
                List<string> existingSalesLedgers = ledgersMap["SalesAndExpenseLedger"]
                                                            .Select(l => l.Name)
                                                            .ToList();

                // Customer names are compared with the names of the Zoho contacts stored under
                // SalesPartyNameLedgers.
                List<string> existingSalesPartyLedgers = ledgersMap["SalesPartyNameLedgers"]
                                                            .Select(l => l.Name)
                                                            .ToList();

                // Except yields the input tax ledgers that Zoho lacks, with duplicates removed.
                // The string comparison is ordinal and case-sensitive, so "GST" and "gst" count as
                // different names.
                List<string> invalidTaxLedgers = inputTaxLedgers.Except(existingTaxLedgers).ToList();

                bool isValid = true;

                int rowCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;

                // Same empty-sheet shortcut as the caller: nothing to check, so the result is
                // true.
                if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Length == 0)
                {
                    return isValid;
                }

                int columnCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                // The row bounds and the stop at the first blank row match the caller's loop, so
                // both passes cover the same rows.
                for (int rowIndex = actualDataStartRow; rowIndex <= rowCount; rowIndex++)
                {
                    if (salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank)
                    {
                        break;
                    }

                    var customerName = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].DisplayText;
                    // List.Contains matches exactly and case-sensitively. Add is called once per
                    // offending row, so a name repeated on several rows is added each time.
                    if (!string.IsNullOrWhiteSpace(customerName) && !existingSalesPartyLedgers.Contains(customerName))
                    {
                        invalidInputSalesPartyNameLedgers.Add(customerName);
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].AddComment().Text = "Ledger does not exists in Zoho.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerNameColumnIndex);
                        isValid = false;
                    }

                    //Validate sales ledger for rows which are populated
                    var salesLedgerName = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, salesLedgerNameColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(salesLedgerName) && !existingSalesLedgers.Contains(salesLedgerName))
                    {
                        invalidInputSalesLedgers.Add(salesLedgerName);
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, salesLedgerNameColumnIndex].AddComment().Text = "Ledger does not exists in Zoho.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, salesLedgerNameColumnIndex);
                        isValid = false;
                    }
                }

                // This header pass only acts on headers that name a tax ledger the input expects
                // but Zoho lacks; all other headers are ignored.
                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    var columnDisplayName = salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText;
                    if (invalidTaxLedgers.Contains(columnDisplayName))
                    {
                        bool isValueAvailable = false;
                        // Looking up a row by column name requires ResultDataTable to have a
                        // column named exactly like the header.
                        foreach (DataRow row in ResultDataTable.Rows)
                        {
                            // A DBNull cell passes the null test, but its ToString is empty, so it
                            // is skipped like a blank.
                            if (row[columnDisplayName] != null && !string.IsNullOrWhiteSpace(row[columnDisplayName].ToString()))
                            {
                                //If the value is filled with 0.00m then skip it.
                                decimal resultDecimalValue;
                                // Text that parses to zero, such as 0 or 0.00, counts as empty.
                                // Any other text, including non-numeric text, counts as a value. A
                                // column holding only blanks and zeros is therefore not flagged,
                                // even though its ledger is missing.
                                if (decimal.TryParse(row[columnDisplayName].ToString(), out resultDecimalValue))
                                {
                                    if (default(decimal).Equals(resultDecimalValue))
                                    {
                                        continue;
                                    }
                                }

                                isValueAvailable = true;
                                break;
                            }
                        }

                        // The comment goes on the header cell rather than on the data cells, so
                        // one flag covers the whole column. Each flagged header name is added to
                        // invalidInputTaxLedgers.
                        if (isValueAvailable)
                        {
                            invalidInputTaxLedgers.Add(columnDisplayName);
                            salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].AddComment().Text = "Ledger does not exists in Zoho.";
                            salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(1, columnIndex);
                            isValid = false;
                        }
                    }
                }

                return isValid;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while validating input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Sets the pre processors.
        /// </summary>
        private void SetPreProcessors()
        {
            try
            {
                // Each call replaces the loader, uploader and validator with new instances. The
                // loader receives inputLedgers, and ValidationInputLedgers later reads the tax
                // ledgers back through it.
                this.PreProcessorLoader = new ZohoSalesWithInventoryPreProcessorLoader(this.EntityMetadata, inputLedgers);
                this.PreProcessorUploader = new SalesWithInventoryPreProcessorUploader(this.EntityMetadata);
                this.Validator = new SalesWithInventoryValidator();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting pre processors. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Shows the error message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="showDetailException">if set to <c>true</c> [detail exception].</param>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                // The given message is shown only when showDetailException is true. Otherwise
                // message is ignored and a fixed support text is shown instead.
                if (showDetailException)
                {
                    MessageBox.Show(message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("There is some exception while running the application. Kindly contact the support.","ERROR",MessageBoxButtons.OK,MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Shows the success message.
        /// </summary>
        /// <param name="message">The message.</param>
        private void ShowSuccessMessage(string message)
        {
            // In Windows Forms, MessageBoxIcon.Asterisk shows the information icon.
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Clears the required ledgers.
        /// </summary>
        private void ClearRequiredLedgers()
        {
            try
            {
                // Removing these six keys makes the next PopulateRequiredLedgers call fetch each
                // list again, so the two methods together refresh the cached lists. The key
                // strings must match those used when populating.
                if (ledgersMap.ContainsKey("TaxLedger"))
                {
                    this.ledgersMap.Remove("TaxLedger");
                }

                if (ledgersMap.ContainsKey("SalesLedger"))
                {
                    this.ledgersMap.Remove("SalesLedger");
                }

                if (ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    this.ledgersMap.Remove("SalesPartyNameLedgers");
                }

                if (ledgersMap.ContainsKey("SalesAndExpenseLedger"))
                {
                    this.ledgersMap.Remove("SalesAndExpenseLedger");
                }

                if (ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    this.ledgersMap.Remove("ExpenseLedgers");
                }

                if (ledgersMap.ContainsKey("SalesRoundingOffLedgers"))
                {
                    this.ledgersMap.Remove("SalesRoundingOffLedgers");
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while clearing required ledgers. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Populates the required ledgers.
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                // New business-layer objects are created on each call, and each request is passed
                // ZohoConfiguration.
                IZohoContactBl contactBl = new ZohoContactBl();
                IZohoLedgerBl ledgerBusinessLayer = new ZohoLedgerBl();
                // A list is fetched only when its key is absent, so repeated calls reuse earlier
                // results until ClearRequiredLedgers removes them. If a fetch throws partway, the
                // keys already filled stay, and a retry fetches only the rest.
                if (!ledgersMap.ContainsKey("TaxLedger"))
                {
                    ledgersMap["TaxLedger"] = ledgerBusinessLayer.GetAllSalesTaxesLedgers(this.ZohoConfiguration);
                }

                if (!ledgersMap.ContainsKey("SalesLedger"))
                {
                    ledgersMap["SalesLedger"] = ledgerBusinessLayer.GetSalesLedger(this.ZohoConfiguration);
                }

                if (!ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    // SalesPartyNameLedgers holds Zoho contacts, and ValidationInputLedgers
                    // compares customer names against their Name values.
                    ledgersMap["SalesPartyNameLedgers"] = contactBl.GetZohoContacts(this.ZohoConfiguration);
                }

                if (!ledgersMap.ContainsKey("SalesAndExpenseLedger"))
                {
                    ledgersMap["SalesAndExpenseLedger"] = ledgerBusinessLayer.GetSalesAndExpenseLedger(this.ZohoConfiguration);
                }

                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ledgersMap["ExpenseLedgers"] = ledgerBusinessLayer.GetExpenseLedgers(this.ZohoConfiguration);
                }

                if (!ledgersMap.ContainsKey("SalesRoundingOffLedgers"))
                {
                    // The rounding-off list is filled from the other-charges ledger call.
                    ledgersMap["SalesRoundingOffLedgers"] = ledgerBusinessLayer.GetOtherChargesLedger(this.ZohoConfiguration);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating party names. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Sets the sales ledger name dropdown values.
        /// </summary>
        private void SetSalesLedgerNameDropdownValues()
        {
            try
            {
                // The using block disposes the XlsIO engine once the workbook has been saved back.
                using (ExcelEngine xlsEngine = new ExcelEngine())
                {
                    IApplication excelApplication = xlsEngine.Excel;
                    excelApplication.DefaultVersion = ExcelVersion.Excel2016;
                    // The template is opened from CsvTemplateFilePath, edited in memory, and saved
                    // over the same path at the end.
                    excelApplication.Workbooks.Add(this.CsvTemplateFilePath);
                    IWorkbook workbook = excelApplication.Workbooks[0];
                    IWorksheet templateSheet = workbook.Worksheets[0];
                    int dataRow = this.actualDataStartRow;
                    // The dropdown's last row comes from the on-screen grid's row count, not from
                    // the template's size. The validation therefore spans template rows from
                    // actualDataStartRow to the grid's current RowCount.
                    var rowCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                    var columnCountInTemplate = templateSheet.UsedRange.Columns.Count();

                    int columnIndexSalesLedgerName = -1;

                    // When the grid has no rows, the header scan is skipped, the index stays -1
                    // and no dropdown is set. The workbook is still saved.
                    if (rowCount > 0)
                    {
                        // The header is looked for in template row actualDataStartRow - 1,
                        // ignoring case. The scan covers one-based columns from 1 up to, but not
                        // including, the used column count, and the first match wins.
                        for (int columnIndex = 1; columnIndex < columnCountInTemplate; columnIndex++)
                        {
                            if ("Sales_Ledger_Name".ToUpper().Equals(templateSheet.Range[actualDataStartRow - 1, columnIndex].Value.ToUpper()))
                            {
                                columnIndexSalesLedgerName = columnIndex;
                                break;
                            }
                        }
                    }

                    if (columnIndexSalesLedgerName != -1)
                    {
                        // The validation object is taken for the whole column span before the list
                        // sheet is filled. The settings applied to it later cover that span.
                        IDataValidation salesLedgerNameSetRange = templateSheet.Range[dataRow, columnIndexSalesLedgerName, rowCount, columnIndexSalesLedgerName].DataValidation;
                        // Names come from the SalesLedger list and are sorted with the default
                        // string comparer, so the dropdown lists them in alphabetical order.
                        var ledgerToCompanyNameMap = this.ledgersMap["SalesLedger"]
                                    .Select(x => x.Name)
                                    .ToList();
                        ledgerToCompanyNameMap.Sort();

                        // The list sheet is created only when no sheet named SALES_LEDGERS exists;
                        // on later runs the existing one is reused.
                        if (workbook.Worksheets.Where(w => "SALES_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("SALES_LEDGERS");
                        }

                        IWorksheet salesLedgersSheet = workbook.Worksheets["SALES_LEDGERS"];
                        // Clearing before writing stops names from an earlier, longer list from
                        // staying below the new ones. Hiding the sheet keeps the list out of the
                        // user's view.
                        salesLedgersSheet.Clear();
                        salesLedgersSheet.Visibility = WorksheetVisibility.Hidden;

                        // With no sales ledgers, the list sheet stays empty and no validation is
                        // configured on the column.
                        if (ledgerToCompanyNameMap.Count > 0)
                        {
                            var salesLedgerRange = salesLedgersSheet.Range;
                            int row = 0;
                            foreach (var ledgerName in ledgerToCompanyNameMap)
                            {
                                // The pre-increment puts the first name in row 1, so names fill
                                // column 1 from the top. For example, three names land in rows 1,
                                // 2 and 3.
                                salesLedgerRange[++row, 1].Value = ledgerName;
                            }

                            // A User-type validation whose DataRange is the list sheet's used
                            // range offers those names as the cell's choices. With ShowErrorBox
                            // false, Excel does not block typed values that are not in the list.
                            salesLedgerNameSetRange.AllowType = ExcelDataType.User;
                            salesLedgerNameSetRange.DataRange = salesLedgersSheet.UsedRange;
                            salesLedgerNameSetRange.IsPromptBoxVisible = true;
                            salesLedgerNameSetRange.ShowPromptBox = true;
                            salesLedgerNameSetRange.ShowErrorBox = false;
                        }
                    }

                    // Saving overwrites the template file, so the hidden sheet and the dropdown
                    // are there the next time it is opened.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting customer name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
