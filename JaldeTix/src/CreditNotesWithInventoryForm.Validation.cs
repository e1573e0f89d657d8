/*
 * Checks the credit-note spreadsheet loaded in this form before import and marks each problem
 * directly on the grid. ValidateInputDataAndSetError first maps header names in row 1 to one-based
 * column numbers stored in the form's index fields. It then walks the data rows, checking blanks,
 * known stock items, units and voucher types, status values and row totals. Last, it calls
 * ValidationInputLedgers, which relies on those index fields, so the two must run in that order.
 * Failures become cell comments plus grid invalidation, and offending names are added to the
 * form's invalid* collections; PopulateSummary separately fills the record-count and amount labels
 * from ResultDataTable.
 */
using BusinessEntity;
using BusinessLayer.Interface;
using ExcelDataUtility.Interface;
using log4net;
using PreProcessorLoader.Interface;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.Interface;

namespace JaldeTix
{
    public partial class CreditNotesWithInventoryForm : Form
    {
        /// <summary>
        /// Returns true only when every required header exists and no row or ledger check fails.
        /// Column checks stop at the first missing header, so only that one is reported in
        /// errorMessage. Row and ledger checks keep going after a failure, so one pass marks every
        /// bad cell. Any exception is logged and rethrown, leaving errorMessage unusable to the
        /// caller.
        /// </summary>
        private bool ValidateInputDataAndSetError(out string errorMessage)
        {
            try
            {
                // Despite its name this is the overall pass/fail flag: it starts true, each
                // failing check sets it false, and nothing sets it back to true.
                var validationMessage = true;
                errorMessage = string.Empty;
                // Reset every index to -1 so a header found on an earlier run is not reused when
                // the sheet has since changed; -1 is the "not found" marker tested by the
                // required-column checks below.
                customerNameColumnIndex = -1;
                customerGstInColumnIndex = -1;
                statusColumnIndex = -1;
                statusCommentsColumnIndex = -1;
                salesLedgerNameColumnIndex = -1;
                totalColumnIndex = -1;
                inventoryAmountColumnIndex = -1;
                roundOffColumnIndex = -1;
                originalInvoiceDateColumnIndex = -1;
                cnDateColumnIndex = -1;
                narrationColumnIndex = -1;
                inventoryQtyColumnIndex = -1;
                inventoryRateColumnIndex = -1;
                discountColumnIndex = -1;
                inventoryNameColumnIndex = -1;
                inventoryUnitOfMeasurementColumnIndex = -1;
                creditNoteChildVoucherTypeColumnIndex = -1;
                natureOfReturnColumnIndex = -1;
                cnDateColumnIndex = -1;
                hsnCodeColumnIndex = -1;
                // Rejects a grid too short to reach the data area, before any header is read.
                if (creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount < actualDataStartRow - 1)
                {
                    errorMessage = "Sales sheet is invalid and has does not have column values.";
                    return false;
                }

                // With an empty used range, the method returns true right away, skipping both the
                // header checks and the ledger checks.
                var totalCellsCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (totalCellsCount == 0)
                {
                    return validationMessage;
                }

                // The header row's width sets how many columns are scanned. The same count later
                // bounds the blank-row test, so columns beyond the last header are ignored.
                var totalColumns = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // Exact, case-sensitive header matching; a header spelled with different case or
                // extra spaces is treated as absent. If a name appears twice, the later column
                // wins because each match overwrites the index.
                for (var c = 0; c < totalColumns; c++)
                {
                    if ("Customer_Name".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        // Header cells are read by zero-based position c, but Range[row, column]
                        // takes one-based columns, so c + 1 is stored. Example: Customer_Name in
                        // the third header cell (c = 2) gives customerNameColumnIndex = 3.
                        customerNameColumnIndex = c + 1;
                    }
                    else if ("Customer_GSTIN".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        // Customer_GSTIN and Place_of_Supply are mapped here but are not among the
                        // required columns checked below.
                        customerGstInColumnIndex = c + 1;
                    }
                    else if ("Place_of_Supply".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        placeOfSupplyColumnIndex = c + 1;
                    }
                    else if ("Sales_Ledger_Name".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        salesLedgerNameColumnIndex = c + 1;
                    }
                    else if ("Status".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        statusColumnIndex = c + 1;
                    }
                    else if ("StatusComments".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        statusCommentsColumnIndex = c + 1;
                    }
                    else if ("Total".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        totalColumnIndex = c + 1;
                        // The round-off column is taken to be the one immediately left of Total:
                        // Total at c = 9 gives totalColumnIndex = 10 and roundOffColumnIndex = 9.
                        // There is no separate round-off header, so this is set only when Total is
                        // found.
                        roundOffColumnIndex = c;
                    }
                    else if ("Inventory_Amount".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        inventoryAmountColumnIndex = c + 1;
                    }
                    else if ("Inventory_Rate".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        inventoryRateColumnIndex = c + 1;
                    }
                    else if ("Inventory_Qty".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        inventoryQtyColumnIndex = c + 1;
                    }
                    else if ("Discount".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        discountColumnIndex = c + 1;
                    }
                    else if ("Original_Invoice_Date".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        originalInvoiceDateColumnIndex = c + 1;
                    }
                    else if ("CN_Date".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        cnDateColumnIndex = c + 1;
                    }
                    else if ("Narration".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        narrationColumnIndex = c + 1;
                    }
                    else if ("Inventory_Name".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        inventoryNameColumnIndex = c + 1;
                    }
                    else if ("HSN_Code".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        hsnCodeColumnIndex = c + 1;
                    }
                    else if ("Inventory_UOM".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        inventoryUnitOfMeasurementColumnIndex = c + 1;
                    }
                    else if ("Voucher_Type".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        creditNoteChildVoucherTypeColumnIndex = c + 1;
                    }
                    else if ("Nature_of_Return".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        natureOfReturnColumnIndex = c + 1;
                    }
                    else if ("CN_Date".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        cnDateColumnIndex = c + 1;
                    }
                }

                // Required columns are checked in a fixed order. The message names only the first
                // one missing, so a sheet lacking several needs several runs to see them all.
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

                if (hsnCodeColumnIndex == -1)
                {
                    errorMessage = "HSN_Code column does not exists.";
                    return false;
                }

                if (discountColumnIndex == -1)
                {
                    errorMessage = "Discount column does not exists";
                    return false;
                }

                // Always passes once the Total check above has passed, since both indexes are set
                // together.
                if (roundOffColumnIndex == -1)
                {
                    errorMessage = "RoundOff column does not exists.";
                    return false;
                }

                if (originalInvoiceDateColumnIndex == -1)
                {
                    errorMessage = "Original_Invoice_Date column does not exists.";
                    return false;
                }

                if (cnDateColumnIndex == -1)
                {
                    errorMessage = "CN_Date column does not exists.";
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

                if (creditNoteChildVoucherTypeColumnIndex == -1)
                {
                    errorMessage = "Voucher_Type column does not exists.";
                    return false;
                }

                if (natureOfReturnColumnIndex == -1)
                {
                    errorMessage = "Nature_of_Return column does not exists.";
                    return false;
                }

                // Rows are scanned from actualDataStartRow through RowCount inclusive.
                var totalRows = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                for (int r = actualDataStartRow; r < totalRows + 1; r++)
                {
                    // The first row blank across every header column ends the scan. Rows after
                    // such a gap are never validated.
                    if (creditNotesWithInventorySpreadSheet.ActiveSheet.Range[r, 1, r, totalColumns].IsBlank)
                    {
                        break;
                    }
                    // Each mandatory cell is checked for blank or whitespace text. A failure adds
                    // an explanatory comment to the cell, repaints it through InvalidateCell, and
                    // sets the shared generic errorMessage. The same pattern repeats for each
                    // field below.
                    var dateCell = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[r, cnDateColumnIndex].DisplayText;
                    if (string.IsNullOrWhiteSpace(dateCell))
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[r, cnDateColumnIndex].AddComment().Text = "Kindly provide valid CN Date.";
                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(r, cnDateColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        validationMessage = false;
                    }
                    var custCell = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[r, customerNameColumnIndex].DisplayText;
                    if (string.IsNullOrWhiteSpace(custCell))
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[r, customerNameColumnIndex].AddComment().Text = "Kindly select valid customer name.";
                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(r, customerNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        validationMessage = false;
                    }
                    var natureOfReturnCell = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[r, natureOfReturnColumnIndex].DisplayText;
                    if (string.IsNullOrWhiteSpace(natureOfReturnCell))
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[r, natureOfReturnColumnIndex].AddComment().Text = "Kindly select valid Nature Of Return.";
                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(r, natureOfReturnColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        validationMessage = false;
                    }
                    var salesLedgerNameCell = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[r, salesLedgerNameColumnIndex].DisplayText;
                    if (string.IsNullOrWhiteSpace(salesLedgerNameCell))
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[r, salesLedgerNameColumnIndex].AddComment().Text = "Kindly select valid sales ledger name.";
                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(r, salesLedgerNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        validationMessage = false;
                    }
                    var inventoryNameCell = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[r, inventoryNameColumnIndex].DisplayText;
                    if (string.IsNullOrWhiteSpace(inventoryNameCell))
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[r, inventoryNameColumnIndex].AddComment().Text = "Kindly provide valid inventory name.";
                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(r, inventoryNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        validationMessage = false;
                    }
                    var inventoryUnitCell = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[r, inventoryUnitOfMeasurementColumnIndex].DisplayText;
                    if (string.IsNullOrWhiteSpace(inventoryUnitCell))
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[r, inventoryUnitOfMeasurementColumnIndex].AddComment().Text = "Kindly provide valid inventory unit of measurement.";
                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(r, inventoryUnitOfMeasurementColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        validationMessage = false;
                    }
                    var voucherTypeCell = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[r, creditNoteChildVoucherTypeColumnIndex].DisplayText;
                    if (string.IsNullOrWhiteSpace(voucherTypeCell))
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[r, creditNoteChildVoucherTypeColumnIndex].AddComment().Text = "Kindly provide valid voucher type.";
                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(r, creditNoteChildVoucherTypeColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        validationMessage = false;
                    }
                    // A StockItem is built from the row's name, unit and HSN code, with an empty
                    // string and 0 for the remaining constructor arguments. It is used only for
                    // the membership test below.
                    var invName = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[r, inventoryNameColumnIndex].DisplayText;
                    var invUnit = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[r, inventoryUnitOfMeasurementColumnIndex].DisplayText;
                    var invHsn = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[r, hsnCodeColumnIndex].DisplayText;
                    var stockItem = new StockItem(invName, invUnit, string.Empty, 0) { HSNCode = invHsn };

                    // Whether an item is known depends on how StockItem compares in
                    // stockItems.Contains. Blank names are skipped here because the blank check
                    // above already flagged them. An unknown item is also added to
                    // invalidInventoryItems.
                    if (!string.IsNullOrWhiteSpace(invName) && !stockItems.Contains(stockItem))
                    {
                        invalidInventoryItems.Add(stockItem);
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[r, inventoryNameColumnIndex].AddComment().Text = "Inventory does not exists in tally.";
                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(r, inventoryNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        validationMessage = false;
                    }
                    // Units are matched as exact, case-sensitive strings against the units list.
                    // Unknown ones are added to invalidInventoryUnits and the cell is marked.
                    if (!string.IsNullOrWhiteSpace(invUnit) && !units.ToList().Contains(invUnit))
                    {
                        invalidInventoryUnits.Add(invUnit);
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[r, inventoryUnitOfMeasurementColumnIndex].AddComment().Text = "Inventory Unit does not exists in tally.";
                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(r, inventoryUnitOfMeasurementColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        validationMessage = false;
                    }
                    var cnVoucherType = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[r, creditNoteChildVoucherTypeColumnIndex].DisplayText;
                    // A voucher type is accepted only when it is contained in
                    // creditNotesChildVoucherTypes. Blank values were already flagged above, so
                    // they are skipped.
                    if (!string.IsNullOrWhiteSpace(cnVoucherType) && !creditNotesChildVoucherTypes.Contains(cnVoucherType))
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[r, creditNoteChildVoucherTypeColumnIndex].AddComment().Text = "Voucher Type does not exists in tally.";
                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(r, creditNoteChildVoucherTypeColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        validationMessage = false;
                    }
                    var StatusCell = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[r, statusColumnIndex].DisplayText;
                    // Status must be blank or exactly "NotStarted", case-sensitive. For example,
                    // "notstarted" or "Done" is marked as incorrect.
                    if (!string.IsNullOrWhiteSpace(StatusCell) && !"NotStarted".Equals(StatusCell))
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[r, statusColumnIndex].AddComment().Text = "Status value is incorrect. It should be NotStarted or blank.";
                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(r, statusColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        validationMessage = false;
                    }
                    var totalCell = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[r, totalColumnIndex].DisplayText;
                    // total stays 0 when the cell is blank or fails decimal.TryParse, which uses
                    // the current culture. The mismatch check below still runs with that 0, so
                    // such a row is also flagged unless its amounts sum to zero.
                    var total = 0M;
                    if (string.IsNullOrWhiteSpace(totalCell))
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[r, totalColumnIndex].AddComment().Text = "Total value can not be blank.";
                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(r, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        validationMessage = false;
                    }
                    else if (!decimal.TryParse(totalCell, out total))
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[r, totalColumnIndex].AddComment().Text = "Total value is not a valid decimal.";
                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(r, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        validationMessage = false;
                    }
                    // The expected total is the sum of every column from Inventory_Amount up to,
                    // but not including, Total, each value passed through RoundingCellValue. This
                    // range therefore includes the round-off column. Example: Inventory_Amount in
                    // column 6 and Total in column 10 sums columns 6 to 9, so 100 + 9 + 9 + 0.40 =
                    // 118.40 must equal the Total cell.
                    decimal salesAmount = 0.00M;
                    for (var index = inventoryAmountColumnIndex; index < totalColumnIndex; index++)
                    {
                        var cellAmount = RoundingCellValue(r, index);
                        salesAmount += cellAmount;
                    }
                    // Any difference, however small, fails. The comment shows the computed sum so
                    // the user can correct the Total cell.
                    if ((total - salesAmount) != 0.00M)
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[r, totalColumnIndex].AddComment().Text = $"Total value is not matching. Total credit amount is: {salesAmount.ToString()}";
                        creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(r, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        validationMessage = false;
                    }
                }
                // Ledger checks run only after all rows are scanned. They do not set errorMessage
                // themselves, so the generic message is set here whenever they fail.
                if (!ValidationInputLedgers())
                {
                    errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                    validationMessage = false;
                }
                return validationMessage;
            }
            catch (Exception ex)
            {
                // The error is logged with full detail and rethrown unchanged, so callers still
                // see the original exception.
                _logger.Error($"Exception while marking error for invalid input ledgers. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Checks ledger names against the ledger lists in ledgersMap, ignoring case. Per-row
        /// customer and sales-ledger cells are checked first. Then each header naming an unknown
        /// input tax, expense or round-off ledger is flagged when that column holds any non-zero
        /// value. It depends on customerNameColumnIndex and salesLedgerNameColumnIndex having been
        /// set by ValidateInputDataAndSetError.
        /// </summary>
        private bool ValidationInputLedgers()
        {
            try
            {
                // Ledger names are grouped by the keys TaxLedger, ExpenseLedger and
                // RoundOffLedger. Every name is uppercased, as are the ledgersMap names, so each
                // comparison below ignores case.
                var inputLedgers = PreProcessorLoader.GetInputLedgers();
                var textileAndExports = inputLedgers["TaxLedger"].Select(l => l.ToUpper()).ToList();
                var advertisingLedgers = inputLedgers["ExpenseLedger"].Select(l => l.ToUpper()).ToList();
                var eventManagementLedgers = inputLedgers["RoundOffLedger"].Select(l => l.ToUpper()).ToList();
                var tallyTaxLedgers = ledgersMap["TaxLedger"].Select(l => l.Name.ToUpper()).ToList();
                var tallySalesAndAdvertisingLedgers = ledgersMap["SalesAndExpenseLedger"].Select(l => l.Name.ToUpper()).ToList();
                var tallyCustomerNameLedgers = ledgersMap["SalesPartyNameLedgers"].Select(l => l.Name.ToUpper()).ToList();
                var tallyTransportLedgers = ledgersMap["ExpenseLedgers"].Select(l => l.Name.ToUpper()).ToList();
                var tallyRoundOffLedgers = ledgersMap["SalesRoundingOffLedgers"].Select(l => l.Name.ToUpper()).ToList();
                // Set differences keep only the input names absent from the matching ledgersMap
                // list. TaxLedger is compared with ledgersMap["TaxLedger"], ExpenseLedger with
                // ledgersMap["ExpenseLedgers"], and RoundOffLedger with
                // ledgersMap["SalesRoundingOffLedgers"]. Except also removes duplicates.
                var textileAndExportsExceptTallyTaxLedger = textileAndExports.Except(tallyTaxLedgers).ToList();
                var advertisingExtenciveExceptTallySalesAndAdvertisementLedgers = advertisingLedgers.Except(tallyTransportLedgers).ToList();
                var eventManagementExceptTallyRoundOffLedger = eventManagementLedgers.Except(tallyRoundOffLedgers).ToList();
                var validationMessage = true;
                //Get total rows
                var totalRows = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                //Get total cells count
                var totalCellsCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                // An empty used range means there is nothing to check, and the method returns
                // true.
                if (totalCellsCount == 0)
                {
                    return validationMessage;
                }

                var totalColumns = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // This uses the same row range and the same stop-at-first-blank-row rule as the
                // data checks, so both methods look at the same rows.
                for (var r = actualDataStartRow; r <= totalRows; r++)
                {
                    if (creditNotesWithInventorySpreadSheet.ActiveSheet.Range[r, 1, r, totalColumns].IsBlank)
                    {
                        break;
                    }
                    // A customer name passes if its uppercased form is in the
                    // SalesPartyNameLedgers list. The original-case text goes into
                    // invalidSalesPartyNameLedgers. Blank cells are skipped here because the data
                    // checks already flagged them.
                    var csCell = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[r, customerNameColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(csCell))
                    {
                        if (!tallyCustomerNameLedgers.Contains(csCell.ToUpper()))
                        {
                            invalidSalesPartyNameLedgers.Add(csCell);
                            creditNotesWithInventorySpreadSheet.ActiveSheet.Range[r, customerNameColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                            creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(r, customerNameColumnIndex);
                            validationMessage = false;
                        }
                    }
                    // Sales ledger names are checked the same way, against
                    // ledgersMap["SalesAndExpenseLedger"], and unknown ones go into
                    // invalidSalesLedgers.
                    var saCell = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[r, salesLedgerNameColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(saCell))
                    {
                        if (!tallySalesAndAdvertisingLedgers.Contains(saCell.ToUpper()))
                        {
                            invalidSalesLedgers.Add(saCell);
                            creditNotesWithInventorySpreadSheet.ActiveSheet.Range[r, salesLedgerNameColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                            creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(r, salesLedgerNameColumnIndex);
                            validationMessage = false;
                        }
                    }
                }

                // Each header is tested against all three difference lists in turn, so one header
                // can be flagged and recorded under more than one category.
                for (var c = 0; c < totalColumns; c++)
                {
                    var columnName = creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText;
                    // An unknown expense-ledger header is tolerated as long as the column is
                    // unused in ResultDataTable. The table must have a column with the same header
                    // text, since rows are indexed by that name.
                    if (advertisingExtenciveExceptTallySalesAndAdvertisementLedgers.Contains(columnName.ToUpper()))
                    {
                        var invalid = false;
                        foreach (DataRow taRow in ResultDataTable.Rows)
                        {
                            // Blank values are skipped, and a value that parses to a decimal equal
                            // to zero continues the scan. Any other value, non-zero or unparsable,
                            // flags the column and stops. For example, "", "0" and "0.00" pass,
                            // while "12.5" or "abc" fail.
                            if (taRow[columnName] != null && !string.IsNullOrWhiteSpace(taRow[columnName].ToString()))
                            {
                                decimal a;
                                if (decimal.TryParse(taRow[columnName].ToString(), out a))
                                {
                                    decimal b = 0.0M;
                                    if (b.Equals(a))
                                    {
                                        continue;
                                    }
                                }
                                invalid = true;
                                break;
                            }
                        }
                        if (invalid)
                        {
                            // The recorded name keeps the header's original case, and the comment
                            // is placed on the header cell rather than on the data cells.
                            invalidInputExpenseLedgers.Add(columnName);
                            creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].AddComment().Text = "Ledger does not exists in tally.";
                            creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(1, c);
                            validationMessage = false;
                        }
                    }
                    // Unknown tax-ledger headers get the same unused-column test, and flagged ones
                    // go into invalidInputTaxLedgers.
                    if (textileAndExportsExceptTallyTaxLedger.Contains(columnName.ToUpper()))
                    {
                        var invalid = false;
                        foreach (DataRow taRow in ResultDataTable.Rows)
                        {
                            if (taRow[columnName] != null && !string.IsNullOrWhiteSpace(taRow[columnName].ToString()))
                            {
                                decimal a;
                                if (decimal.TryParse(taRow[columnName].ToString(), out a))
                                {
                                    decimal b = 0.0M;
                                    if (b.Equals(a))
                                    {
                                        continue;
                                    }
                                }
                                invalid = true;
                                break;
                            }
                        }
                        if (invalid)
                        {
                            invalidInputTaxLedgers.Add(columnName);
                            creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].AddComment().Text = "Ledger does not exists in tally.";
                            creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(1, c);
                            validationMessage = false;
                        }
                    }
                    // Unknown round-off-ledger headers get the same unused-column test, and
                    // flagged ones go into invalidInputRoundingOffLedgers.
                    if (eventManagementExceptTallyRoundOffLedger.Contains(columnName.ToUpper()))
                    {
                        var invalid = false;
                        foreach (DataRow taRow in ResultDataTable.Rows)
                        {
                            if (taRow[columnName] != null && !string.IsNullOrWhiteSpace(taRow[columnName].ToString()))
                            {
                                decimal a;
                                if (decimal.TryParse(taRow[columnName].ToString(), out a))
                                {
                                    decimal b = 0.0M;
                                    if (b.Equals(a))
                                    {
                                        continue;
                                    }
                                }
                                invalid = true;
                                break;
                            }
                        }
                        if (invalid)
                        {
                            invalidInputRoundingOffLedgers.Add(columnName);
                            creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].AddComment().Text = "Ledger does not exists in tally.";
                            creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(1, c);
                            validationMessage = false;
                        }
                    }
                }
                return validationMessage;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while validating input ledgers. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Shows the record count and the summed Total of ResultDataTable in the two summary
        /// labels. Exceptions are logged and rethrown.
        /// </summary>
        private void PopulateSummary()
        {
            try
            {
                // With no table loaded, both labels keep their previous text.
                if (ResultDataTable != null)
                {
                    // The count covers every row in the table, including rows whose Total is blank
                    // or invalid.
                    lblTotalRecord.Text = "Total Records: " + ResultDataTable.Rows.Count;
                    var totalAmount = 0.00M;
                    // Without a Total column, the amount shown is zero.
                    if (ResultDataTable.Columns.Contains("Total"))
                    {
                        foreach (DataRow row in ResultDataTable.Rows)
                        {
                            var total = 0.00M;
                            // Blank or unparsable totals are skipped instead of failing. For
                            // example, "100", "" and "x" add up to 100.
                            if (row["Total"] != null && !string.IsNullOrWhiteSpace(row["Total"].ToString()) && decimal.TryParse(row["Total"].ToString(), out total))
                            {
                                totalAmount += total;
                            }
                        }
                    }
                    // The sum is formatted for display by stringUtility.GetLocalCurrencyData
                    // before being shown.
                    var totalAmountStr = stringUtility.GetLocalCurrencyData(totalAmount);
                    lblTotalAmount.Text = "Total Amount: " + totalAmountStr;
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating summary. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
    }
}
