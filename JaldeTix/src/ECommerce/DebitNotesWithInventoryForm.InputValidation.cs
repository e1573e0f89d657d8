/*
 * Checks a debit-note-with-inventory spreadsheet before it is processed, marking each problem as a
 * comment on the cell or header where it was found and returning whether everything passed.
 * ValidateInputDataAndSetError first finds the columns it needs by their header text in row 1 and
 * stores their 1-based positions in the form's shared index fields. It then checks each data row
 * from actualDataStartRow down to the first blank row, and finally calls ValidationInputLedgers.
 * That method reuses the same index fields, so it must run after the header scan. Unknown items,
 * units and ledgers are also added to the form's invalid-value collections. PopulateSummary shows
 * the record count and the sum of ResultDataTable's Total column, and SaveTemplateFile writes the
 * sheet to the company template path.
 */
#region Namespace

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using BusinessEntity;
using log4net;
using PreProcessorLoader;
using PreProcessorUploader;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.XlsIO;
using Utility;
#endregion

namespace JaldeTix.ECommerce
{
    public partial class DebitNotesWithInventoryForm
    {

        #region Methods

        /// <summary>
        /// validate the input data and mark the errors on invalid cells
        /// </summary>
        private bool ValidateInputDataAndSetError(out string errorMessage)
        {
            // Any exception is logged in the catch below and rethrown, so the caller still sees
            // the failure.
            try
            {
                // status starts true and only failing checks clear it. Checking continues after a
                // failure, so every bad cell in every row gets its own comment in one pass.
                bool status = true;
                errorMessage = string.Empty;
                // Each index is reset to -1, the "not found" value that the required-column checks
                // test, so positions left over from an earlier sheet cannot satisfy those checks.
                supplierNameColumnIndex = -1;
                supplierGstInColumnIndex = -1;
                statusColumnIndex = -1;
                statusCommentsColumnIndex = -1;
                purchaseLedgerNameColumnIndex = -1;
                totalColumnIndex = -1;
                inventoryAmountColumnIndex = -1;
                roundOffColumnIndex = -1;
                invoiceDateColumnIndex = -1;
                dnDateColumnIndex = -1;
                narrationColumnIndex = -1;
                inventoryQtyColumnIndex = -1;
                inventoryRateColumnIndex = -1;
                discountColumnIndex = -1;
                inventoryNameColumnIndex = -1;
                inventoryUnitOfMeasurementColumnIndex = -1;
                debitNoteChildVoucherTypeColumnIndex = -1;
                natureOfReturnColumnIndex = -1;
                hsnCodeColumnIndex = -1;

                // Rejects a grid with fewer rows than those that come before the first data row.
                // For example, with actualDataStartRow 3, a grid of 1 row fails here with this
                // message.
                if (debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount < actualDataStartRow - 1)
                {
                    errorMessage = "Sales sheet is invalid and has does not have column values.";
                    return false;
                }
                // An empty used range counts as nothing to validate: it passes with status true
                // and an empty message, and no ledger check runs.
                if (this.debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return status;
                }
                // The width of the first used row is reused below as the span for the blank-row
                // test, so columns past the last header are not looked at.
                int columnCount = this.debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // Header matching is exact and case-sensitive against row 1's display text. The
                // Columns collection is 0-based, while Range[row, col] and InvalidateCell are
                // 1-based, so every stored index is colCount + 1. For example, a header in the
                // third column (colCount 2) is stored as 3. If a header appears twice, the later
                // one wins.
                for (int colCount = 0; colCount < columnCount; colCount++)
                {
                    if ("Supplier_Name".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        supplierNameColumnIndex = colCount + 1;
                        continue;
                    }
                    // Supplier_GSTIN and Place_of_Supply are recorded when present, but no check
                    // in this method requires them.
                    if ("Supplier_GSTIN".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        supplierGstInColumnIndex = colCount + 1;
                        continue;
                    }
                    if ("Place_of_Supply".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        placeOfSupplyColumnIndex = colCount + 1;
                        continue;
                    }

                    if ("Purchase_Ledger_Name".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        purchaseLedgerNameColumnIndex = colCount + 1;
                        continue;
                    }

                    if ("Status".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        statusColumnIndex = colCount + 1;
                        continue;
                    }

                    if ("StatusComments".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        statusCommentsColumnIndex = colCount + 1;
                        continue;
                    }

                    if ("Total".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        totalColumnIndex = colCount + 1;
                        // The round-off column is not found by header text; it is taken to be the
                        // column just left of Total. Because colCount is 0-based, its value is
                        // already that neighbour's 1-based index. For example, Total at colCount 9
                        // gives Total = 10 and RoundOff = 9.
                        roundOffColumnIndex = colCount;
                        continue;
                    }
                    if ("Inventory_Amount".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        inventoryAmountColumnIndex = colCount + 1;
                        continue;
                    }
                    if ("Inventory_Rate".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        inventoryRateColumnIndex = colCount + 1;
                        continue;
                    }
                    if ("Inventory_Qty".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        inventoryQtyColumnIndex = colCount + 1;
                        continue;
                    }
                    if ("Discount".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        discountColumnIndex = colCount + 1;
                        continue;
                    }
                    if ("Original_Invoice_Date".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        invoiceDateColumnIndex = colCount + 1;
                        continue;
                    }
                    if ("DN_Date".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        dnDateColumnIndex = colCount + 1;
                        continue;
                    }
                    if ("Narration".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        narrationColumnIndex = colCount + 1;
                        continue;
                    }
                    if ("Inventory_Name".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        inventoryNameColumnIndex = colCount + 1;
                        continue;
                    }
                    if ("Inventory_UOM".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        inventoryUnitOfMeasurementColumnIndex = colCount + 1;
                        continue;
                    }
                    if ("Voucher_Type".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        debitNoteChildVoucherTypeColumnIndex = colCount + 1;
                        continue;
                    }
                    if ("Nature_of_Return".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        natureOfReturnColumnIndex = colCount + 1;
                        continue;
                    }
                    if("HSN_Code".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colCount].DisplayText))
                    {
                        hsnCodeColumnIndex = colCount + 1;
                        continue;
                    }
                }

                // Required columns are checked in this fixed order, and only the first missing one
                // is reported. Nothing on the sheet is marked when a column is missing.
                if (supplierNameColumnIndex == -1)
                {
                    errorMessage = "Supplier_Name column does not exists.";
                    return false;
                }
                if (purchaseLedgerNameColumnIndex == -1)
                {
                    errorMessage = "Purchase_Ledger_Name column does not exists.";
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
                if (hsnCodeColumnIndex == -1)
                {
                    errorMessage = "HSN_Code column does not exists.";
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
                // This passes whenever Total was found, because roundOffColumnIndex is set at the
                // same moment as totalColumnIndex.
                if (roundOffColumnIndex == -1)
                {
                    errorMessage = "RoundOff column does not exists.";
                    return false;
                }
                if (invoiceDateColumnIndex == -1)
                {
                    errorMessage = "Original_Invoice_Date column does not exists.";
                    return false;
                }

                if (dnDateColumnIndex == -1)
                {
                    errorMessage = "DN_Date column does not exists.";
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

                if (debitNoteChildVoucherTypeColumnIndex == -1)
                {
                    errorMessage = "Voucher_Type column does not exists.";
                    return false;
                }

                if (natureOfReturnColumnIndex == -1)
                {
                    errorMessage = "Nature_of_Return column does not exists.";
                    return false;
                }


                // Rows run from actualDataStartRow to RowCount inclusive, in 1-based grid
                // coordinates, which matches the bounds used in ValidationInputLedgers.
                int rowCount = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                {
                    // The first row that is blank across every header column ends the data. Rows
                    // below it are never validated, even if they hold values.
                    if (debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank)
                    {
                        break;
                    }
                    // Every failed check follows the same pattern: comment the offending cell,
                    // invalidate it so the grid repaints it, set the shared failure message, clear
                    // status, and go on to the next check.
                    if (string.IsNullOrWhiteSpace(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, dnDateColumnIndex].DisplayText))
                    {
                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, dnDateColumnIndex].AddComment().Text = "Kindly provide valid CN Date.";
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, dnDateColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        status = false;
                    }
                    if (string.IsNullOrWhiteSpace(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].DisplayText))
                    {
                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].AddComment().Text = "Kindly select valid supplier name.";
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        status = false;
                    }
                    if (string.IsNullOrWhiteSpace(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, natureOfReturnColumnIndex].DisplayText))
                    {
                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, natureOfReturnColumnIndex].AddComment().Text = "Kindly select valid Nature Of Return.";
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, natureOfReturnColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        status = false;
                    }
                    if (string.IsNullOrWhiteSpace(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, purchaseLedgerNameColumnIndex].DisplayText))
                    {
                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, purchaseLedgerNameColumnIndex].AddComment().Text = "Kindly select valid purchase ledger name.";
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, purchaseLedgerNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        status = false;
                    }
                    if (string.IsNullOrWhiteSpace(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].DisplayText))
                    {
                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].AddComment().Text = "Kindly provide valid inventory name.";
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        status = false;
                    }
                    if (string.IsNullOrWhiteSpace(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].DisplayText))
                    {
                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].AddComment().Text = "Kindly provide valid inventory unit of measurement.";
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryUnitOfMeasurementColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        status = false;
                    }
                    if (string.IsNullOrWhiteSpace(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, debitNoteChildVoucherTypeColumnIndex].DisplayText))
                    {
                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, debitNoteChildVoucherTypeColumnIndex].AddComment().Text = "Kindly provide valid voucher type.";
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, debitNoteChildVoucherTypeColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        status = false;
                    }

                    // These raw display values feed the existence checks below. Blank values were
                    // already flagged above, so the checks below skip them rather than flagging
                    // the same cell twice.
                    String inventoryName = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].DisplayText;
                    String inventoryUOM = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].DisplayText;
                    String hsnCode = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, hsnCodeColumnIndex].DisplayText;
                    // This builds a probe item from the name, unit and HSN code.
                    // stockItems.Contains decides the match through StockItem's own equality, so
                    // which of these fields matter is set by that type.
                    StockItem stockItem = new StockItem(inventoryName, inventoryUOM, "",0) { HSNCode = hsnCode };
                    // An item that is not found is both marked on the sheet and collected in
                    // invalidInventoryItems, so the rest of the form can list the missing items.
                    if (!string.IsNullOrWhiteSpace(inventoryName) && !stockItems.Contains(stockItem))
                    {
                        invalidInventoryItems.Add(stockItem);
                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].AddComment().Text = "Inventory does not exists in tally.";
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        status = false;
                    }
                    // units is copied to a list and matched with List Contains, which compares
                    // strings exactly and case-sensitively. For example, "Nos" does not match
                    // "NOS".
                    if (!string.IsNullOrWhiteSpace(inventoryUOM) && !units.ToList().Contains(inventoryUOM))
                    {
                        invalidInventoryUnits.Add(inventoryUOM);
                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].AddComment().Text = "Inventory Unit does not exists in tally.";
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryUnitOfMeasurementColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        status = false;
                    }
                    String voucherType = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, debitNoteChildVoucherTypeColumnIndex].DisplayText;
                    // Non-blank voucher types must be present in debitNotesChildVoucherTypes.
                    // Unlike items and units, an unknown voucher type is only marked and not
                    // collected.
                    if (!string.IsNullOrWhiteSpace(voucherType) && !debitNotesChildVoucherTypes.Contains(voucherType))
                    {
                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, debitNoteChildVoucherTypeColumnIndex].AddComment().Text = "Voucher Type does not exists in tally.";
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, debitNoteChildVoucherTypeColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        status = false;
                    }

                    string statusValue = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].DisplayText;
                    // Status may only be blank or exactly "NotStarted". Any other text, such as
                    // "notstarted" or "Completed", is rejected.
                    if (!string.IsNullOrWhiteSpace(statusValue) &&
                        !"NotStarted".Equals(statusValue))
                    {
                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].AddComment().Text = "Status value is incorrect. It should be NotStarted or blank.";
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        status = false;
                    }

                    string totalValueString = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].DisplayText;
                    // totalValue stays 0 when the cell is blank or cannot be parsed, since
                    // TryParse writes 0 on failure. The sum comparison below still runs against
                    // that 0.
                    Decimal totalValue = default(Decimal);
                    if (string.IsNullOrWhiteSpace(totalValueString))
                    {
                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].AddComment().Text = "Total value can not be blank.";
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        status = false;
                    }
                    else if (!Decimal.TryParse(totalValueString, out totalValue))
                    {
                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].AddComment().Text = "Total value is not a valid decimal.";
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        status = false;
                    }

                    Decimal debitAmount = default(Decimal);
                    // The debit amount sums every column from Inventory_Amount up to, but not
                    // including, Total, so the round-off column just left of Total is part of it.
                    // This relies on header order: if Inventory_Amount is not left of Total, the
                    // loop does not run and the sum is 0. For example, Inventory_Amount at 5 and
                    // Total at 10 sums columns 5 to 9.
                    for (int colIndex = inventoryAmountColumnIndex; colIndex < totalColumnIndex; colIndex++)
                    {
                        // Each cell passes through RoundingCellValue before it is added, so the
                        // comparison below is between those values and the parsed Total.
                        Decimal cellValue = RoundingCellValue(rowIndex, colIndex);
                        debitAmount = debitAmount + cellValue;
                    }
                    // The comparison is exact, with no tolerance. For example, amounts 100.00,
                    // 9.00 and 9.00 plus a round-off of 0.01 sum to 118.01, so a Total of 118.01
                    // passes, while 118.00 is marked with the computed sum.
                    if ((totalValue - debitAmount) != 0)
                    {
                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].AddComment().Text = String.Format("Total value is not matching. Total debit amount is: {0}", debitAmount.ToString());
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        status = false;
                    }
                }

                // Ledger validation runs even when the row checks have already failed, so ledger
                // problems are marked in the same pass. That method sets no message of its own,
                // which is why the shared message is set here.
                if (!ValidationInputLedgers())
                {
                    errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                    status = false;
                }
                return status;
            }
            catch (Exception ex)
            {
                // The bare throw rethrows the original exception with its stack trace after the
                // details are logged.
                _logger.Error("Exception while marking error for invalid input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Validate the input ledgers
        /// </summary>
        private bool ValidationInputLedgers()
        {
            try
            {
                // The dictionary indexer throws KeyNotFoundException if TaxLedger, ExpenseLedger
                // or RoundOffLedger is missing from the input ledgers. That exception is logged
                // and rethrown by the catch below.
                Dictionary<String, List<String>> inputLedgers = this.PreProcessorLoader.GetInputLedgers();
                // Names are upper-cased on both sides so that every ledger comparison in this
                // method ignores case. For example, "Cgst Input" and "CGST INPUT" count as the
                // same ledger.
                List<String> inputTaxLedgers = inputLedgers["TaxLedger"].Select(l => l.ToUpper()).ToList();
                List<String> inputExpenseLedgers = inputLedgers["ExpenseLedger"].Select(l => l.ToUpper()).ToList();
                List<String> inputRoundOffLedgers = inputLedgers["RoundOffLedger"].Select(l => l.ToUpper()).ToList();
                List<String> excelTaxLedgers = ledgersMap["TaxLedger"].Select(l => l.Name.ToUpper()).ToList();
                List<String> excelPurchaseAndExpenseLedgers = ledgersMap["PurchaseAndExpenseLedger"].Select(l => l.Name.ToUpper()).ToList();
                List<String> excelPurchasePartyNameLedgers = ledgersMap["PurchasePartyNameLedgers"].Select(l => l.Name.ToUpper()).ToList();
                List<String> excelExpenseLedgers = ledgersMap["ExpenseLedgers"].Select(l => l.Name.ToUpper()).ToList();
                List<String> excelRoundOffLedgers = ledgersMap["PurchaseRoundingOffLedgers"].Select(l => l.Name.ToUpper()).ToList();
                // Except keeps the distinct input ledgers that are missing from the known ledgers.
                // Only these names are searched for among the sheet headers below. For example,
                // inputs {CGST, SGST} against known {CGST} leave {SGST}.
                List<String> inputTaxLedgerToValidate = inputTaxLedgers.Except(excelTaxLedgers).ToList();
                List<String> inputExpenseLedgersToValidate = inputExpenseLedgers.Except(excelExpenseLedgers).ToList();
                List<String> inputRoundOffLedgersToValidate = inputRoundOffLedgers.Except(excelRoundOffLedgers).ToList();
                // This method never sets an error message; the caller supplies one when it returns
                // false.
                Boolean status = true;

                int rowCount = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                // An empty used range has no rows or headers to check and passes.
                if (this.debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return status;
                }
                int columnCount = this.debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // The row bounds and the blank-row stop are the same as in
                // ValidateInputDataAndSetError, so both methods look at the same rows.
                for (int rowIndex = actualDataStartRow; rowIndex <= rowCount; rowIndex++)
                {
                    if (debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank)
                    {
                        break;
                    }
                    // The supplier name is compared upper-cased against the purchase party
                    // ledgers, but the original spelling is what goes into
                    // invalidPurchasePartyNameLedgers.
                    String purchasePartyName = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(purchasePartyName) && !excelPurchasePartyNameLedgers.Contains(purchasePartyName.ToUpper()))
                    {
                        this.invalidPurchasePartyNameLedgers.Add(purchasePartyName);
                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierNameColumnIndex);
                        status = false;
                    }
                    // The purchase ledger column is checked against the combined
                    // purchase-and-expense list, not against the party-name list used for
                    // suppliers.
                    String purchaseLedgerName = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, purchaseLedgerNameColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(purchaseLedgerName) && !excelPurchaseAndExpenseLedgers.Contains(purchaseLedgerName.ToUpper()))
                    {
                        this.invalidPurchaseLedgers.Add(purchaseLedgerName);
                        debitNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, purchaseLedgerNameColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, purchaseLedgerNameColumnIndex);
                        status = false;
                    }
                }

                //check and validate expense, rounding offs and taxes
                for (int colIndex = 0; colIndex < columnCount; colIndex++)
                {
                    // Row 1's Columns collection is 0-based here as well, which is why the header
                    // cell is repainted below at grid column colIndex + 1.
                    String excelHeaderColName = this.debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText;
                    // A header that names an unknown expense ledger is an error only when its
                    // column holds some non-zero value. An unknown ledger column that is empty or
                    // all zero passes.
                    if (inputExpenseLedgersToValidate.Contains(excelHeaderColName.ToUpper()))
                    {
                        Boolean colHasValue = false;
                        // This scans every row of ResultDataTable rather than the grid, so a blank
                        // grid row does not cut it short. The DataRow string indexer throws
                        // ArgumentException if the table has no column with this header name.
                        foreach (DataRow row in this.ResultDataTable.Rows)
                        {
                            if (row[excelHeaderColName] != null && !String.IsNullOrWhiteSpace(row[excelHeaderColName].ToString()))
                            {
                                Decimal val;
                                if (Decimal.TryParse(row[excelHeaderColName].ToString(), out val))
                                {
                                    Decimal value = 0.00m;
                                    // decimal Equals compares value, not scale, so "0", "0.00" and
                                    // "0.000" all count as zero and are skipped. Non-blank text
                                    // that fails to parse counts as a value.
                                    if (value.Equals(val))
                                    {
                                        continue;
                                    }
                                }
                                // The first non-blank, non-zero entry settles the matter, so the
                                // scan stops here.
                                colHasValue = true;
                                break;
                            }
                        }

                        if (colHasValue)
                        {
                            this.invalidInputExpenseLedgers.Add(excelHeaderColName);
                            // The comment goes on the header cell because the unknown ledger is
                            // the whole column, not a single row's value.
                            this.debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].AddComment().Text = "Ledger does not exists in tally.";
                            this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(1, colIndex + 1);
                            status = false;
                        }
                    }


                    // Tax ledger columns get the same non-zero test. A header that appears in
                    // several of the to-validate lists is collected once for each list.
                    if (inputTaxLedgerToValidate.Contains(excelHeaderColName.ToUpper()))
                    {
                        Boolean colHasValue = false;
                        foreach (DataRow row in this.ResultDataTable.Rows)
                        {
                            if (row[excelHeaderColName] != null && !String.IsNullOrWhiteSpace(row[excelHeaderColName].ToString()))
                            {
                                Decimal val;
                                if (Decimal.TryParse(row[excelHeaderColName].ToString(), out val))
                                {
                                    Decimal value = 0.00m;
                                    if (value.Equals(val))
                                    {
                                        continue;
                                    }
                                }
                                colHasValue = true;
                                break;
                            }
                        }

                        if (colHasValue)
                        {
                            this.invalidInputTaxLedgers.Add(excelHeaderColName);
                            this.debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].AddComment().Text = "Ledger does not exists in tally.";
                            this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(1, colIndex + 1);
                            status = false;
                        }
                    }

                    // Round-off ledger columns use the same test too, checked against the ledgers
                    // missing from PurchaseRoundingOffLedgers.
                    if (inputRoundOffLedgersToValidate.Contains(excelHeaderColName.ToUpper()))
                    {
                        Boolean colHasValue = false;
                        foreach (DataRow row in this.ResultDataTable.Rows)
                        {
                            if (row[excelHeaderColName] != null && !String.IsNullOrWhiteSpace(row[excelHeaderColName].ToString()))
                            {
                                Decimal val;
                                if (Decimal.TryParse(row[excelHeaderColName].ToString(), out val))
                                {
                                    Decimal value = 0.00m;
                                    if (value.Equals(val))
                                    {
                                        continue;
                                    }
                                }
                                colHasValue = true;
                                break;
                            }
                        }

                        if (colHasValue)
                        {
                            this.invalidInputRoundingOffLedgers.Add(excelHeaderColName);
                            this.debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].AddComment().Text = "Ledger does not exists in tally.";
                            this.debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(1, colIndex + 1);
                            status = false;
                        }
                    }
                }

                // false here means at least one cell or header was marked by this method.
                return status;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while validating input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Populate the summary
        /// </summary>
        private void PopulateSummary()
        {
            try
            {
                // When ResultDataTable is null, both labels keep whatever text they had before.
                if (this.ResultDataTable != null)
                {
                    // The record count includes every row of the table, whatever its Total holds.
                    this.lblTotalRecord.Text = "Total Records: " + this.ResultDataTable.Rows.Count.ToString();
                    Decimal totalAmount = 0.00m;
                    // Without a Total column the amount stays 0, but it is still formatted and
                    // shown.
                    if (this.ResultDataTable.Columns.Contains("Total"))
                    {
                        foreach (DataRow dataRow in this.ResultDataTable.Rows)
                        {
                            Decimal amountValue;
                            // Blank or non-numeric totals are skipped without notice. For example,
                            // totals "100", "", "abc" and "50.5" show 4 records and an amount of
                            // 150.5.
                            if (dataRow["Total"] != null && !String.IsNullOrWhiteSpace(dataRow["Total"].ToString()) && Decimal.TryParse(dataRow["Total"].ToString(), out amountValue))
                            {
                                totalAmount = totalAmount + amountValue;
                            }
                        }
                    }
                    // Display formatting of the amount is left entirely to GetLocalCurrencyData.
                    String amountString = this.stringUtility.GetLocalCurrencyData(totalAmount);
                    this.lblTotalAmount.Text = "Total Amount: " + amountString;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating summary. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Save the template file
        /// </summary>
        private void SaveTemplateFile()
        {
            try
            {
                // The folder is created first so that SaveAs has a directory to write into.
                this.fileUtility.CreateFolder(this.CompanyTemplateFolderPath);
                this.debitNotesWithInventorySpreadSheet.SaveAs(this.CompanyTemplateFilePath);
                // ClearTemplateFile runs only after a successful save, because an exception from
                // SaveAs jumps straight to the catch.
                this.ClearTemplateFile();
            }
            catch (Exception ex)
            {
                // Failures here are logged and not rethrown, so callers get no exception when the
                // save fails.
                _logger.Error("Exception while saving template file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        #endregion
    }
}
