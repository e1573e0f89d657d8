/*
 * Checks an imported debit-note-with-inventory sheet, then summarises it and saves it.
 * ValidateInputDataAndSetError finds the required columns by exact header text and walks the data
 * rows. For each bad cell it attaches a comment and redraws the cell. Last, it calls
 * ValidationInputLedgers, which compares ledger names in the rows and in the headers with the
 * ledger lists in ledgersMap and the configured input ledgers. The two methods share the column
 * index fields, so the ledger checks depend on the header scan having run first. PopulateSummary
 * totals ResultDataTable for the labels, and SaveTemplateFile writes the spreadsheet to the
 * company template path.
 */
using BusinessEntity;
using BusinessLayer;
using Newtonsoft.Json;
using PreProcessorLoader;
using PreProcessorLoader.Interface;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.Interface;

namespace JaldeTix
{
    public partial class DebitNotesWithInventoryForm : Form
    {
        #region Private Methods
        /// <summary>
        /// Returns false with errorMessage set when the sheet's shape or any row is bad, and true
        /// otherwise. The missing-column checks stop at the first missing header. The row checks
        /// instead keep going through every row, so each bad cell gets its own comment before the
        /// method returns. The column index fields set here are read later by
        /// ValidationInputLedgers. errorMessage is assigned before any early return, as the out
        /// parameter requires.
        /// </summary>
        private bool ValidateInputDataAndSetError(out String errorMessage)
        {
            try
            {
                // output starts true and is only ever cleared, never set back, so a single failing
                // cell anywhere makes the final result false.
                bool output = true;
                errorMessage = string.Empty;

                // Resetting these indexes to -1 before the header scan means a header that existed
                // on an earlier run but has since been removed is reported as missing, instead of
                // its old position being reused.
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

                // Fails when the grid has fewer rows than actualDataStartRow - 1, the rows that
                // come before the first data row. For example, if actualDataStartRow were 3, a
                // one-row grid fails and a two-row grid passes.
                if (debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount < actualDataStartRow - 1)
                {
                    errorMessage = "Sales sheet is invalid and has does not have column values.";
                    return false;
                }

                // An empty used range counts as nothing to validate. It returns true before any
                // header lookup, leaving every column index at -1.
                if (debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return output;
                }

                // The column count is the width of the used range's first row. It bounds both the
                // header scan below and the blank-row test in the data loop.
                int usedColumnCount = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                // Header cells are read with a 0-based position c, while Range[row, col] below is
                // 1-based, so each stored index is c + 1. Header text must match exactly,
                // including case and underscores. If a header appears twice, the later column
                // wins.
                for (int c = 0; c < usedColumnCount; c++)
                {
                    if ("Supplier_Name".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        supplierNameColumnIndex = c + 1;
                    }
                    if ("Supplier_GSTIN".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        supplierGstInColumnIndex = c + 1;
                    }
                    if ("Place_of_Supply".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        // placeOfSupplyColumnIndex is recorded when present, but it is not among
                        // the required columns checked below.
                        placeOfSupplyColumnIndex = c + 1;
                    }

                    if ("Purchase_Ledger_Name".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        purchaseLedgerNameColumnIndex = c + 1;
                    }
                    if ("Status".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        statusColumnIndex = c + 1;
                    }
                    if ("StatusComments".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        statusCommentsColumnIndex = c + 1;
                    }

                    if ("Total".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        totalColumnIndex = c + 1;
                        // roundOffColumnIndex is the 1-based index of the column just left of
                        // Total, not a separately named header. For example, Total at c = 9 gives
                        // totalColumnIndex 10 and roundOffColumnIndex 9, so the amount sum below
                        // includes that column.
                        roundOffColumnIndex = c;
                    }

                    if ("Inventory_Amount".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        inventoryAmountColumnIndex = c + 1;
                    }

                    if ("Inventory_Rate".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        inventoryRateColumnIndex = c + 1;
                    }

                    if ("Inventory_Qty".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        inventoryQtyColumnIndex = c + 1;
                    }

                    if ("Discount".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        discountColumnIndex = c + 1;
                    }

                    if ("Original_Invoice_Date".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        invoiceDateColumnIndex = c + 1;
                    }

                    if ("DN_Date".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        dnDateColumnIndex = c + 1;
                    }

                    if ("Narration".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        narrationColumnIndex = c + 1;
                    }

                    if ("Inventory_Name".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        inventoryNameColumnIndex = c + 1;
                    }

                    if ("Inventory_UOM".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        inventoryUnitOfMeasurementColumnIndex = c + 1;
                    }

                    if ("Voucher_Type".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        debitNoteChildVoucherTypeColumnIndex = c + 1;
                    }

                    if ("Nature_of_Return".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        natureOfReturnColumnIndex = c + 1;
                    }

                    if ("HSN_Code".Equals(debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        hsnCodeColumnIndex = c + 1;
                    }
                }

                // Required headers are checked in this fixed order and only the first missing one
                // is reported. A sheet missing several columns is therefore rejected once per
                // missing column as each is added back.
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

                int rowCount = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                // Row numbers are 1-based, and the loop runs through rowCount inclusive.
                for (int row = actualDataStartRow; row < rowCount + 1; row++)
                {
                    // The first row whose whole used width is blank ends the scan, so rows placed
                    // after a gap are never validated.
                    if (debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, 1, row, usedColumnCount].IsBlank)
                    {
                        break;
                    }

                    // Each required-field check follows the same pattern. It attaches a comment to
                    // the cell, invalidates the cell so the grid repaints it, sets the shared
                    // generic message and clears output, then carries on to the next check rather
                    // than returning.
                    if (string.IsNullOrWhiteSpace(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, dnDateColumnIndex].DisplayText))
                    {
                        IComment comment = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, dnDateColumnIndex].AddComment();
                        comment.Text = "Kindly provide valid CN Date.";
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, dnDateColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        output = false;
                    }

                    if (string.IsNullOrWhiteSpace(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, supplierNameColumnIndex].DisplayText))
                    {
                        IComment comment = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, supplierNameColumnIndex].AddComment();
                        comment.Text = "Kindly select valid supplier name.";
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, supplierNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        output = false;
                    }

                    if (string.IsNullOrWhiteSpace(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, natureOfReturnColumnIndex].DisplayText))
                    {
                        IComment comment = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, natureOfReturnColumnIndex].AddComment();
                        comment.Text = "Kindly select valid Nature Of Return.";
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, natureOfReturnColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        output = false;
                    }

                    if (string.IsNullOrWhiteSpace(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, purchaseLedgerNameColumnIndex].DisplayText))
                    {
                        IComment comment = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, purchaseLedgerNameColumnIndex].AddComment();
                        comment.Text = "Kindly select valid purchase ledger name.";
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, purchaseLedgerNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        output = false;
                    }

                    if (string.IsNullOrWhiteSpace(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryNameColumnIndex].DisplayText))
                    {
                        IComment comment = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryNameColumnIndex].AddComment();
                        comment.Text = "Kindly provide valid inventory name.";
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, inventoryNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        output = false;
                    }

                    if (string.IsNullOrWhiteSpace(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryUnitOfMeasurementColumnIndex].DisplayText))
                    {
                        IComment comment = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryUnitOfMeasurementColumnIndex].AddComment();
                        comment.Text = "Kindly provide valid inventory unit of measurement.";
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, inventoryUnitOfMeasurementColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        output = false;
                    }

                    if (string.IsNullOrWhiteSpace(debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, debitNoteChildVoucherTypeColumnIndex].DisplayText))
                    {
                        IComment comment = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, debitNoteChildVoucherTypeColumnIndex].AddComment();
                        comment.Text = "Kindly provide valid voucher type.";
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, debitNoteChildVoucherTypeColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        output = false;
                    }

                    // These texts are read even when blank. The lookups below skip blank values
                    // because blank cells were already flagged above.
                    string inventoryName = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryNameColumnIndex].DisplayText;
                    string unitOfMeasurement = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryUnitOfMeasurementColumnIndex].DisplayText;
                    string hsnCode = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, hsnCodeColumnIndex].DisplayText;

                    // The probe item carries name, unit and HSN code, with an empty string and
                    // zero for the other two arguments. Whether it is found therefore depends on
                    // how StockItem defines equality for stockItems.Contains.
                    StockItem stockItemForCheck = new StockItem(inventoryName, unitOfMeasurement, "", 0) { HSNCode = hsnCode };

                    // An unknown item is also recorded in invalidInventoryItems, alongside the
                    // comment on the inventory name cell.
                    if (!string.IsNullOrWhiteSpace(inventoryName) && !stockItems.Contains(stockItemForCheck))
                    {
                        invalidInventoryItems.Add(stockItemForCheck);
                        IComment comment = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryNameColumnIndex].AddComment();
                        comment.Text = "Inventory does not exists in tally.";
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, inventoryNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        output = false;
                    }

                    // units is copied to a list on every row and searched for the unit text
                    // exactly as written. No upper-casing is applied here, unlike the ledger
                    // checks later. An unmatched unit is recorded in invalidInventoryUnits.
                    if (!string.IsNullOrWhiteSpace(unitOfMeasurement) && !units.ToList().Contains(unitOfMeasurement))
                    {
                        invalidInventoryUnits.Add(unitOfMeasurement);
                        IComment comment = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryUnitOfMeasurementColumnIndex].AddComment();
                        comment.Text = "Inventory Unit does not exists in tally.";
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, inventoryUnitOfMeasurementColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        output = false;
                    }

                    string debitNotesChildVoucherType = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, debitNoteChildVoucherTypeColumnIndex].DisplayText;

                    // Only a non-blank voucher type is looked up, since a blank one was already
                    // flagged by the required-field check.
                    if (!string.IsNullOrWhiteSpace(debitNotesChildVoucherType) && !debitNotesChildVoucherTypes.Contains(debitNotesChildVoucherType))
                    {
                        IComment comment = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, debitNoteChildVoucherTypeColumnIndex].AddComment();
                        comment.Text = "Voucher Type does not exists in tally.";
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, debitNoteChildVoucherTypeColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        output = false;
                    }

                    string status = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, statusColumnIndex].DisplayText;

                    // Only a blank cell or the exact text NotStarted is accepted, so a row that
                    // already carries any other status is rejected on re-verification.
                    if (!string.IsNullOrWhiteSpace(status) && !"NotStarted".Equals(status))
                    {
                        IComment comment = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, statusColumnIndex].AddComment();
                        comment.Text = "Status value is incorrect. It should be NotStarted or blank.";
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, statusColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        output = false;
                    }

                    string totalValueString = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, totalColumnIndex].DisplayText;
                    decimal totalValue = 0;

                    // A blank Total and an unparsable Total get different comments.
                    // Decimal.TryParse uses the current culture's number format.
                    if (string.IsNullOrWhiteSpace(totalValueString))
                    {
                        IComment comment = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, totalColumnIndex].AddComment();
                        comment.Text = "Total value can not be blank.";
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        output = false;
                    }
                    else if (!Decimal.TryParse(totalValueString, out totalValue))
                    {
                        IComment comment = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, totalColumnIndex].AddComment();
                        comment.Text = "Total value is not a valid decimal.";
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        output = false;
                    }

                    // Adds every column from Inventory_Amount up to, but not including, Total, so
                    // the sheet layout must keep all amount columns between those two headers. For
                    // example, Inventory_Amount at 5 and Total at 10 sums columns 5 to 9 as
                    // returned by RoundingCellValue. If Total sat left of Inventory_Amount,
                    // nothing would be summed.
                    decimal totalDrAmount = 0;
                    for (int taxColumn = inventoryAmountColumnIndex; taxColumn < totalColumnIndex; taxColumn++)
                    {
                        decimal drValueString = RoundingCellValue(row, taxColumn);
                        totalDrAmount = totalDrAmount + drValueString;
                    }

                    // The match must be exact, with no tolerance. For example, amounts 1000 + 90 +
                    // 90 + 0 sum to 1180, so a Total of 1180 passes while 1180.01 is flagged, with
                    // the computed sum in the comment. When Total was blank or unparsable,
                    // totalValue is still 0 and is compared here as 0.
                    if (totalValue - totalDrAmount != 0)
                    {
                        IComment comment = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, totalColumnIndex].AddComment();
                        comment.Text = $"Total value is not matching. Total credit amount is: {totalDrAmount.ToString()}";
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        output = false;
                    }
                }

                // Ledger validation runs even when the row checks already failed, so its comments
                // are added alongside those above. A ledger failure sets errorMessage to the same
                // generic text.
                if (!ValidationInputLedgers())
                {
                    errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                    output = false;
                }
                return output;
            }
            catch (Exception ex)
            {
                // Logs the exception and then rethrows it, so the caller still receives the
                // original exception.
                _logger.Error("Exception while marking error for invalid input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns false when any of these is not found in ledgersMap: a supplier name, a purchase
        /// ledger name in the data rows, or a ledger-named header column that carries real amounts.
        /// It reads supplierNameColumnIndex and purchaseLedgerNameColumnIndex, so it must run after
        /// ValidateInputDataAndSetError has located them. Header amounts are read from
        /// ResultDataTable rather than from the grid.
        /// </summary>
        private bool ValidationInputLedgers()
        {
            try
            {
                // Each dictionary lookup below throws KeyNotFoundException if its key is absent.
                // That exception is logged and rethrown by the catch at the end.
                Dictionary<string, List<string>> inputLedgerNameMap = PreProcessorLoader.GetInputLedgers();

                // Names are upper-cased on both sides, so all the ledger comparisons in this
                // method ignore case.
                List<string> taxLedgers = inputLedgerNameMap["TaxLedger"].Select(l => l.ToUpper()).ToList();
                List<string> expenseLedgers = inputLedgerNameMap["ExpenseLedger"].Select(l => l.ToUpper()).ToList();
                List<string> roundOffLedgers = inputLedgerNameMap["RoundOffLedger"].Select(l => l.ToUpper()).ToList();

                // The party-name list and the purchase-and-expense list serve the row checks. The
                // tax, expense and round-off lists serve only the header checks.
                List<string> taxLedgersTallyData = ledgersMap["TaxLedger"].Select(l => l.Name.ToUpper()).ToList();
                List<string> purchaseExpenseLedgersTallyData = ledgersMap["PurchaseAndExpenseLedger"].Select(l => l.Name.ToUpper()).ToList();
                List<string> partyNamesLedgersTallyData = ledgersMap["PurchasePartyNameLedgers"].Select(l => l.Name.ToUpper()).ToList();
                List<string> expenseLedgersTallyData = ledgersMap["ExpenseLedgers"].Select(l => l.Name.ToUpper()).ToList();
                List<string> roundOffLedgersTallyData = ledgersMap["PurchaseRoundingOffLedgers"].Select(l => l.Name.ToUpper()).ToList();

                // Except yields the distinct configured names that are absent from the matching
                // ledger list. For example, configured tax ledgers CGST, SGST and IGST checked
                // against known cgst and sgst leave only IGST.
                List<string> TaxLedgerDataInvalidValues = taxLedgers.Except(taxLedgersTallyData).ToList();
                List<string> ExpenseLedgerDataInvalidValues = expenseLedgers.Except(expenseLedgersTallyData).ToList();
                List<string> MiscellaneousLedgerDataInvalidValues = roundOffLedgers.Except(roundOffLedgersTallyData).ToList();

                bool output = true;
                int rowCount = debitNotesWithInventorySpreadSheet.ActiveGrid.RowCount;

                // An empty used range returns true without adding any comments.
                if (debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return output;
                }

                // Same used-width measure as in ValidateInputDataAndSetError, so both methods test
                // blank rows over the same columns.
                int usedColumnCount1 = debitNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                //Verify Purchase Sheet
                for (int row = actualDataStartRow; row <= rowCount; row++)
                {
                    // Same blank-row stop rule as the caller, so both methods cover exactly the
                    // same data rows.
                    if (debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, 1, row, usedColumnCount1].IsBlank)
                    {
                        break;
                    }

                    string supplierName = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, supplierNameColumnIndex].DisplayText;
                    // Blank supplier cells are skipped because the caller already flags them. A
                    // non-blank name that is not a known party ledger is recorded in
                    // invalidPurchasePartyNameLedgers and its cell is marked.
                    if (!string.IsNullOrWhiteSpace(supplierName) && !partyNamesLedgersTallyData.Contains(supplierName.ToUpper()))
                    {
                        invalidPurchasePartyNameLedgers.Add(supplierName);
                        IComment comment = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, supplierNameColumnIndex].AddComment();
                        comment.Text = "Ledger does not exists in tally.";
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, supplierNameColumnIndex);
                        output = false;
                    }

                    string purchaseLedgerName = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, purchaseLedgerNameColumnIndex].DisplayText;
                    // Purchase ledger names are matched against the combined purchase and expense
                    // ledger list, not against the expense list alone.
                    if (!string.IsNullOrWhiteSpace(purchaseLedgerName) && !purchaseExpenseLedgersTallyData.Contains(purchaseLedgerName.ToUpper()))
                    {
                        invalidPurchaseLedgers.Add(purchaseLedgerName);
                        IComment comment = debitNotesWithInventorySpreadSheet.ActiveSheet.Range[row, purchaseLedgerNameColumnIndex].AddComment();
                        comment.Text = "Ledger does not exists in tally.";
                        debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, purchaseLedgerNameColumnIndex);
                        output = false;
                    }
                }

                // Second pass, over the header row. A column whose header names a configured
                // ledger missing from the known lists is flagged only if the data actually uses
                // that column.
                for (int column = 0; column < usedColumnCount1; column++)
                {
                    string ledgerDataColumnName = debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText;

                    // Verify Expense Ledger Part
                    if (ExpenseLedgerDataInvalidValues.Contains(ledgerDataColumnName.ToUpper()))
                    {
                        // hasNoZeroValue becomes true at the first row whose cell is non-blank and
                        // is either non-numeric or non-zero. Blank cells and zero values are
                        // skipped. For example, values "", "0" and "0.00" leave it false, while
                        // "12.5" or "abc" set it. A DBNull cell renders as an empty string, so it
                        // counts as blank.
                        bool hasNoZeroValue = false;
                        foreach (DataRow dataRow in ResultDataTable.Rows)
                        {
                            // dataRow[ledgerDataColumnName] looks up ResultDataTable by the raw
                            // header text. DataRow throws if the table has no column of that name.
                            if (dataRow[ledgerDataColumnName] != null && !string.IsNullOrWhiteSpace(dataRow[ledgerDataColumnName].ToString()))
                            {
                                if (Decimal.TryParse(dataRow[ledgerDataColumnName].ToString(), out decimal ledgerDataColumnAmount))
                                {
                                    decimal zeroVal = 0;
                                    // Decimal equality compares values, so a parsed 0.00 equals
                                    // zero and is skipped just like 0.
                                    if (zeroVal.Equals(ledgerDataColumnAmount))
                                    {
                                        continue;
                                    }
                                }
                                hasNoZeroValue = true;
                                break;
                            }
                        }

                        if (hasNoZeroValue)
                        {
                            invalidInputExpenseLedgers.Add(ledgerDataColumnName);
                            // The comment goes on the header cell, not a data cell. InvalidateCell
                            // uses column + 1 because the grid is 1-based while Columns[column]
                            // here is 0-based.
                            IComment comment = debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].AddComment();
                            comment.Text = "Ledger does not exists in tally.";
                            debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(1, column + 1);
                            output = false;
                        }
                    }

                    ////Verify Tax Ledger Part
                    if (TaxLedgerDataInvalidValues.Contains(ledgerDataColumnName.ToUpper()))
                    {
                        // Same rule as the expense check, applied to tax ledger headers. A header
                        // listed in more than one category is checked once per category.
                        bool hasNoZeroValue = false;
                        foreach (DataRow dataRow in ResultDataTable.Rows)
                        {
                            if (dataRow[ledgerDataColumnName] != null && !string.IsNullOrWhiteSpace(dataRow[ledgerDataColumnName].ToString()))
                            {
                                if (Decimal.TryParse(dataRow[ledgerDataColumnName].ToString(), out decimal ledgerDataColumnAmount))
                                {
                                    decimal zeroVal = 0;
                                    if (zeroVal.Equals(ledgerDataColumnAmount))
                                    {
                                        continue;
                                    }
                                }
                                hasNoZeroValue = true;
                                break;
                            }
                        }

                        if (hasNoZeroValue)
                        {
                            invalidInputTaxLedgers.Add(ledgerDataColumnName);
                            IComment comment = debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].AddComment();
                            comment.Text = "Ledger does not exists in tally.";
                            debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(1, column + 1);
                            output = false;
                        }

                    }

                    //Verify Roundoff Ledger Part
                    if (MiscellaneousLedgerDataInvalidValues.Contains(ledgerDataColumnName.ToUpper()))
                    {
                        // Same rule again for round-off ledger headers, recorded in
                        // invalidInputRoundingOffLedgers.
                        bool hasNoZeroValue = false;
                        foreach (DataRow dataRow in ResultDataTable.Rows)
                        {
                            if (dataRow[ledgerDataColumnName] != null && !string.IsNullOrWhiteSpace(dataRow[ledgerDataColumnName].ToString()))
                            {
                                if (Decimal.TryParse(dataRow[ledgerDataColumnName].ToString(), out decimal ledgerDataColumnAmount))
                                {
                                    decimal zeroVal = 0;
                                    if (zeroVal.Equals(ledgerDataColumnAmount))
                                    {
                                        continue;
                                    }
                                }
                                hasNoZeroValue = true;
                                break;
                            }
                        }

                        if (hasNoZeroValue)
                        {
                            invalidInputRoundingOffLedgers.Add(ledgerDataColumnName);
                            IComment comment = debitNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[column].AddComment();
                            comment.Text = "Ledger does not exists in tally.";
                            debitNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(1, column + 1);
                            output = false;
                        }
                    }
                }
                return output;
            }
            catch (Exception ex)
            {
                // Logs the exception and then rethrows it. A missing ledgersMap or configured key
                // also ends up here.
                _logger.Error("Exception while validating input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fills the record-count and total-amount labels from ResultDataTable. When
        /// ResultDataTable is null, both labels keep their previous text.
        /// </summary>
        private void PopulateSummary()
        {
            try
            {
                if (ResultDataTable != null)
                {
                    // The count includes every row in ResultDataTable, whether or not its Total
                    // parses.
                    lblTotalRecord.Text = "Total Records: " + ResultDataTable.Rows.Count.ToString();

                    decimal totalAmount = 0;
                    // Without a Total column, the amount shown is zero formatted as currency.
                    if (ResultDataTable.Columns.Contains("Total"))
                    {
                        foreach (DataRow dataRow in ResultDataTable.Rows)
                        {
                            // Blank or non-numeric totals are skipped silently rather than failing
                            // the summary. For example, totals "100", "", "abc" and "250.50" give
                            // 350.50.
                            if (dataRow["Total"] != null && !string.IsNullOrWhiteSpace(dataRow["Total"].ToString()) && Decimal.TryParse(dataRow["Total"].ToString(), out decimal rowDecimal))
                            {
                                totalAmount += rowDecimal;
                            }
                        }
                    }

                    // Formatting is left to stringUtility.GetLocalCurrencyData.
                    string totalAmountString = stringUtility.GetLocalCurrencyData(totalAmount);
                    lblTotalAmount.Text = "Total Amount: " + totalAmountString;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating summary. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Writes the current spreadsheet to CompanyTemplateFilePath and then calls
        /// ClearTemplateFile.
        /// </summary>
        private void SaveTemplateFile()
        {
            try
            {
                // The folder is created first so SaveAs has a directory to write into.
                // ClearTemplateFile runs only when both earlier steps succeed, because an
                // exception jumps straight to the catch.
                fileUtility.CreateFolder(CompanyTemplateFolderPath);
                debitNotesWithInventorySpreadSheet.SaveAs(CompanyTemplateFilePath);
                ClearTemplateFile();
            }
            catch (Exception ex)
            {
                // Unlike the other methods here, this catch logs without rethrowing, so a caller
                // is not told that the save failed.
                _logger.Error("Exception while saving template file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }
        #endregion
    }
}
