/*
 * Checks the credit-note-with-inventory sheet in creditNotesWithInventorySpreadSheet and builds a
 * summary from ResultDataTable. ValidateInputDataAndSetError finds the required columns by exact
 * header text and stores their 1-based positions in shared index fields. It then walks the data
 * rows until the first blank one. Each problem cell gets a comment and is repainted, and names
 * missing from the loaded lists go into the invalid* collections. ValidationInputLedgers runs
 * afterwards and relies on those index fields; it checks ledger names in rows and in column
 * headings. PopulateSummary fills the record-count and total-amount labels.
 */
namespace JaldeTix.ECommerce
{
    using BusinessEntity;
    using log4net;
    using PreProcessorLoader.Interface;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;
    using Utility;
    using global::Utility.Interface;

    public partial class CreditNotesWithInventoryForm : Form
    {
        // Validate inventory sales data and format it
        private bool ValidateInputDataAndSetError(out string errorMessage)
        {
            try
            {
                // isvalid starts true and is only ever set to false; row checks keep going after a
                // failure, so every bad cell in the sheet is marked in one pass instead of
                // stopping at the first.
                bool isvalid = true;

                // The out parameter must be assigned before any return. It starts empty and is
                // overwritten with a column-specific message for a header problem or with one
                // generic message for any row or ledger problem.
                errorMessage = string.Empty;
                // These header indexes are reset to -1 so a column found on an earlier run is not
                // reused; -1 is the "not found" marker tested by the chain after the header scan.
                customerNameColumnIndex = -1;
                customerGstInColumnIndex = -1;
                statusColumnIndex = -1;
                statusCommentsColumnIndex = -1;
                salesLedgerNameColumnIndex = -1;
                totalColumnIndex = -1;
                inventoryAmountColumnIndex = -1;
                roundOffColumnIndex = -1;
                originalInvoiceDateColumnIndex = -1;
                narrationColumnIndex = -1;
                inventoryQtyColumnIndex = -1;
                inventoryRateColumnIndex = -1;
                discountColumnIndex = -1;
                inventoryNameColumnIndex = -1;
                inventoryUnitOfMeasurementColumnIndex = -1;
                creditNoteChildVoucherTypeColumnIndex = -1;
                natureOfReturnColumnIndex = -1;
                hsnCodeColumnIndex = -1;
                creditNoteDateColumnIndex = -1;
                // Validate if data available for upload
                // Get total rows count
                var totalRowsCount = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                // If actualDataStartRow were 3, a grid with RowCount 1 is rejected here. RowCount
                // 2 passes, but then the data loop, which runs from 3 to RowCount, does nothing.
                if (totalRowsCount < actualDataStartRow - 1)
                {
                    errorMessage = "Sales sheet is invalid and has does not have column values.";
                    return false;
                }

                #region Validate header columns

                // An empty used range returns true with errorMessage still empty and no cells
                // marked.
                if (creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return isvalid;
                }
                // Get total columns count
                var totalColumnCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                // Header matching is exact and case-sensitive on each cell's DisplayText. i is
                // 0-based here, so a match is stored as i + 1 to suit Range[row, column] below. If
                // a header appears twice, the later column wins because the scan keeps
                // overwriting.
                for (int i = 0; i < totalColumnCount; i++)
                {
                    if ("Customer_Name".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        customerNameColumnIndex = i + 1;
                    }
                    else if ("Customer_GSTIN".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        customerGstInColumnIndex = i + 1;
                    }
                    else if ("Place_of_Supply".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        placeOfSupplyColumnIndex = i + 1;
                    }
                    else if ("Sales_Ledger_Name".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        salesLedgerNameColumnIndex = i + 1;
                    }
                    else if ("Status".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        statusColumnIndex = i + 1;
                    }
                    else if ("StatusComments".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        statusCommentsColumnIndex = i + 1;
                    }
                    else if ("Total".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        totalColumnIndex = i + 1;
                        // Round-off has no header of its own and is taken to be the column just
                        // left of Total. Since Total is stored as i + 1, i is the column before
                        // it; with Total at i = 7 (stored as 8), roundOffColumnIndex becomes 7.
                        roundOffColumnIndex = i;
                    }
                    else if ("Inventory_Amount".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryAmountColumnIndex = i + 1;
                    }
                    else if ("Inventory_Rate".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryRateColumnIndex = i + 1;
                    }
                    else if ("Inventory_Qty".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryQtyColumnIndex = i + 1;
                    }
                    else if ("Discount".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        discountColumnIndex = i + 1;
                    }
                    else if ("Original_Invoice_Date".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        originalInvoiceDateColumnIndex = i + 1;
                    }
                    else if ("CN_Date".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        creditNoteDateColumnIndex = i + 1;
                    }
                    else if ("Narration".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        narrationColumnIndex = i + 1 ;
                    }
                    else if ("Inventory_Name".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryNameColumnIndex = i + 1;
                    }
                    else if ("HSN_Code".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        hsnCodeColumnIndex = i + 1;
                    }
                    else if ("Inventory_UOM".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryUnitOfMeasurementColumnIndex = i + 1;
                    }
                    else if ("Voucher_Type".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        creditNoteChildVoucherTypeColumnIndex = i + 1;
                    }
                    else if ("Nature_of_Return".Equals(creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        natureOfReturnColumnIndex = i + 1;
                    }
                }

                // Required headers are checked in this fixed order and only the first missing one
                // is reported. A sheet missing several columns therefore shows one message per
                // attempt. Customer_GSTIN and Place_of_Supply are located above but are not
                // required here.
                if (customerNameColumnIndex == -1)
                {
                    errorMessage = "Customer_Name column does not exists.";
                    return false;
                }
                else if (salesLedgerNameColumnIndex == -1)
                {
                    errorMessage = "Sales_Ledger_Name column does not exists.";
                    return false;
                }
                else if (statusColumnIndex == -1)
                {
                    errorMessage = "Status column does not exists.";
                    return false;
                }
                else if (statusCommentsColumnIndex == -1)
                {
                    errorMessage = "StatusComments column does not exists.";
                    return false;
                }
                else if (totalColumnIndex == -1)
                {
                    errorMessage = "Total column does not exists.";
                    return false;
                }
                else if (inventoryAmountColumnIndex == -1)
                {
                    errorMessage = "Inventory_Amount column does not exists.";
                    return false;
                }
                else if (inventoryQtyColumnIndex == -1)
                {
                    errorMessage = "Inventory_Qty column does not exists.";
                    return false;
                }
                else if (inventoryRateColumnIndex == -1)
                {
                    errorMessage = "Inventory_Rate column does not exists.";
                    return false;
                }
                else if (hsnCodeColumnIndex == -1)
                {
                    errorMessage = "HSN_Code column does not exists.";
                    return false;
                }
                else if (discountColumnIndex == -1)
                {
                    errorMessage = "Discount column does not exists";
                    return false;
                }
                else if (roundOffColumnIndex == -1)
                {
                    errorMessage = "RoundOff column does not exists.";
                    return false;
                }
                else if (originalInvoiceDateColumnIndex == -1)
                {
                    errorMessage = "Original_Invoice_Date column does not exists.";
                    return false;
                }
                else if (creditNoteDateColumnIndex == -1)
                {
                    errorMessage = "CN_Date column does not exists.";
                    return false;
                }
                else if (narrationColumnIndex == -1)
                {
                    errorMessage = "Narration column does not exists.";
                    return false;
                }
                else if (inventoryNameColumnIndex == -1)
                {
                    errorMessage = "Inventory_Name column does not exists.";
                    return false;
                }
                else if (inventoryUnitOfMeasurementColumnIndex == -1)
                {
                    errorMessage = "Inventory_UOM column does not exists.";
                    return false;
                }
                else if (creditNoteChildVoucherTypeColumnIndex == -1)
                {
                    errorMessage = "Voucher_Type column does not exists.";
                    return false;
                }
                else if (natureOfReturnColumnIndex == -1)
                {
                    errorMessage = "Nature_of_Return column does not exists.";
                    return false;
                }

                #endregion Validate header columns

                // Validate data
                for (int rowIndex = actualDataStartRow; rowIndex < totalRowsCount + 1; rowIndex++)
                {
                    // Stop at the first empty row
                    var row = this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, totalColumnCount];
                    // The blank test spans columns 1 to totalColumnCount of this row; the first
                    // fully blank row ends the scan, so rows after a gap are never checked.
                    if (row.IsBlank)
                    {
                        break;
                    }

                    #region Mandatory Columns
                    
                    // Credit Note Date
                    string CNDate = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, creditNoteDateColumnIndex].DisplayText;
                    // Each mandatory check follows one pattern: put a reason comment on the cell,
                    // invalidate that grid cell so it repaints, set the generic errorMessage and
                    // clear isvalid. Only empty or whitespace text is caught; the date's format is
                    // not checked here.
                    if (string.IsNullOrWhiteSpace(CNDate))
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, creditNoteDateColumnIndex].AddComment().Text = "Kindly provide valid CN Date.";
                        this.creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, creditNoteDateColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isvalid = false;
                    }

                    // Customer_Name
                    var customerName = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].DisplayText;
                    if (string.IsNullOrWhiteSpace(customerName))
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].AddComment().Text = "Kindly select valid customer name.";
                        this.creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isvalid = false;
                    }
                    // Nature Of Return
                    var natureOfReturn = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, natureOfReturnColumnIndex].DisplayText;
                    if (string.IsNullOrWhiteSpace(natureOfReturn))
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, natureOfReturnColumnIndex].AddComment().Text = "Kindly select valid Nature Of Return.";
                        this.creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, natureOfReturnColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isvalid = false;
                    }
                    
                    // Sales_Ledger_Name
                    var salesLedgerName = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, salesLedgerNameColumnIndex].DisplayText;
                    if (string.IsNullOrWhiteSpace(salesLedgerName))
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, salesLedgerNameColumnIndex].AddComment().Text = "Kindly select valid sales ledger name.";
                        this.creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, salesLedgerNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isvalid = false;
                    }

                    #region Inventory Validation
                    // Inventory_Name
                    var InventoryName = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].DisplayText;
                    if (string.IsNullOrWhiteSpace(InventoryName))
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].AddComment().Text = "Kindly provide valid inventory name.";
                        this.creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isvalid = false;
                    }
                    // Inventory_UOM
                    var InventoryUOM = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].DisplayText;
                    if (string.IsNullOrWhiteSpace(InventoryUOM))
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].AddComment().Text = "Kindly provide valid inventory unit of measurement.";
                        this.creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryUnitOfMeasurementColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isvalid = false;
                    }

                    // Voucher_Type
                    var voucherType = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, creditNoteChildVoucherTypeColumnIndex].DisplayText;
                    if (string.IsNullOrWhiteSpace(voucherType))
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, creditNoteChildVoucherTypeColumnIndex].AddComment().Text = "Kindly provide valid voucher type.";
                        this.creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, creditNoteChildVoucherTypeColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isvalid = false;
                    }

                    // Name and unit are read again for the existence checks. Those checks skip
                    // blank values, which already got a comment above, so a blank cell is not
                    // flagged twice.
                    string strInventoryOnTally = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].DisplayText;
                    string strInventoryUOMOnTally = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].DisplayText;
                    string strHsnCode = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, hsnCodeColumnIndex].DisplayText;
                    // The probe item carries name, unit and HSN code, with an empty string and
                    // zero for the other constructor arguments. Whether it matches an entry in
                    // stockItems is decided by the equality that collection uses for StockItem, so
                    // which fields must agree is set there.
                    StockItem inventoryObj = new StockItem(strInventoryOnTally, strInventoryUOMOnTally, "", decimal.Zero) { HSNCode = strHsnCode };

                    if (!string.IsNullOrWhiteSpace(strInventoryOnTally))
                    {
                        if (!this.stockItems.Contains(inventoryObj))
                        {
                            // Besides the cell comment, the unmatched item is added to
                            // invalidInventoryItems for use elsewhere in the form; it is added
                            // once for each failing row.
                            invalidInventoryItems.Add(inventoryObj);
                            creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryNameColumnIndex].AddComment().Text = "Inventory does not exists in tally.";
                            this.creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryNameColumnIndex);
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            isvalid = false;
                        }
                    }
                    // The unit must match an entry of units exactly, with case-sensitive string
                    // equality; a new list copy of units is made on every row for this test.
                    if (!string.IsNullOrWhiteSpace(strInventoryUOMOnTally) && !units.ToList().Contains(strInventoryUOMOnTally))
                    {
                        invalidInventoryUnits.Add(strInventoryUOMOnTally);
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryUnitOfMeasurementColumnIndex].AddComment().Text = "Inventory Unit does not exists in tally.";
                        this.creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, inventoryUnitOfMeasurementColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isvalid = false;
                    }
                    string strCreditNotesChildVoucherTypeOnTally =
        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, creditNoteChildVoucherTypeColumnIndex].DisplayText;
                    // The voucher type text is passed to creditNotesChildVoucherTypes.Contains as
                    // it stands, with no trimming or case change.
                    if (!string.IsNullOrWhiteSpace(strCreditNotesChildVoucherTypeOnTally) &&
                        !creditNotesChildVoucherTypes.Contains(strCreditNotesChildVoucherTypeOnTally))
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, creditNoteChildVoucherTypeColumnIndex].AddComment().Text = "Voucher Type does not exists in tally.";
                        this.creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, creditNoteChildVoucherTypeColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isvalid = false;
                    }
                    #endregion Inventory Validation

                    #endregion Mandatory Columns

                    // Status may be blank or exactly NotStarted; any other text, such as
                    // notstarted or Done, is flagged.
                    string creditNotestatusColumnIndexValue = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(creditNotestatusColumnIndexValue))
                    {
                        if (!("NotStarted").Equals(creditNotestatusColumnIndexValue))
                        {
                            creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].AddComment().Text = "Status value is incorrect. It should be NotStarted or blank.";
                            this.creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusColumnIndex);
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            isvalid = false;
                        }
                    }

                    #region Total Value Validation

                    string totalValue = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].DisplayText;
                    // totalValueDecimal stays zero when the cell is blank or fails to parse,
                    // because TryParse writes zero on failure. The match check below still runs in
                    // that case and compares the credit amount with zero.
                    decimal totalValueDecimal = default(decimal);
                    if (string.IsNullOrWhiteSpace(totalValue))
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].AddComment().Text = "Total value can not be blank.";
                        this.creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isvalid = false;
                    }
                    else if (!decimal.TryParse(totalValue, out totalValueDecimal))
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].AddComment().Text = "Total value is not a valid decimal.";
                        this.creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isvalid = false;
                    }

                    // Amount of Credit Entry
                    decimal creditAmount = default(decimal);
                    // The credit amount is the sum of RoundingCellValue over every column from
                    // Inventory_Amount up to, but not including, Total, so the round-off column
                    // and anything else between them is counted. With Inventory_Amount at 5 and
                    // Total at 8, columns 5, 6 and 7 are summed. If Inventory_Amount is at or
                    // right of Total, the sum stays zero.
                    for (int columnIndex = inventoryAmountColumnIndex; columnIndex < totalColumnIndex; columnIndex++)
                    {
                        decimal cellValue = RoundingCellValue(rowIndex, columnIndex);
                        
                        creditAmount += cellValue;
                    }

                    // The match must be exact. If the summed cells give 100, 18 and 0.4, Total
                    // must be 118.4; a Total of 118 is flagged, and the comment shows 118.4.
                    if (totalValueDecimal - creditAmount != decimal.Zero)
                    {
                        creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].AddComment().Text = string.Format("Total value is not matching. Total credit amount is: {0}", creditAmount.ToString());
                        this.creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isvalid = false;
                    }

                    #endregion Total Value Validation
                }

                #region Verify Input Ledger

                // Ledger checks run even when rows have already failed. They read the column
                // indexes set by the header scan, so they must come after it. They mark their own
                // cells, and only the generic message is set here.
                if (!ValidationInputLedgers())
                {
                    errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                    isvalid = false;
                }
                #endregion Verify Input Ledger

                return isvalid;
            }
            catch (Exception ex)
            {
                // The error is logged with full detail, and the bare throw rethrows it with its
                // original stack trace for the caller.
                _logger.Error("Exception while marking error for invalid input ledgers. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Checks ledger names against the ledgers loaded in ledgersMap, first the Customer_Name
        /// and Sales_Ledger_Name cells of each row, then column headings that name ledgers from the
        /// input file. Returns false if any cell or heading was marked, and leaves the message to
        /// the caller.
        /// </summary>
        private bool ValidationInputLedgers()
        {
            try
            {
                // Get the available input ledgers
                var inputLedgersMap = PreProcessorLoader.GetInputLedgers();

                // Convert to Upper List For input tax
                var taxLedgerUpperList = inputLedgersMap["TaxLedger"].Select(
                    (ledger) =>
                    {
                        // Names on both sides are upper-cased, so every comparison below ignores
                        // case; a file ledger Freight matches a loaded FREIGHT.
                        return ledger.ToUpper();
                    }).ToList<string>();

                // Convert to Upper List For input expense
                var expenseLedgerUpperList = inputLedgersMap["ExpenseLedger"].Select(
                    (ledger) =>
                    {
                        return ledger.ToUpper();
                    }).ToList<string>();

                // Convert to Upper List For input round off
                var roundOffLedgerUpperList = inputLedgersMap["RoundOffLedger"].Select(
                    (ledger) =>
                    {
                        return ledger.ToUpper();
                    }).ToList<string>();

                // Convert to Upper Tax Ledger
                var taxLedgerUpper = ledgersMap["TaxLedger"].Select(
                    (ledger) =>
                    {
                        return ledger.Name.ToUpper();
                    }).ToList<string>();

                // Sales-and-expense ledgers back the Sales_Ledger_Name check, and sales party
                // ledgers back the Customer_Name check in the row loop.
                var salesAndExpenseLedgerUpperList = ledgersMap["SalesAndExpenseLedger"].Select(
                ledger =>
                {
                    return ledger.Name.ToUpper();
                }).ToList<string>();

                var salesPartyNameLedgerUpperList = ledgersMap["SalesPartyNameLedgers"].Select(
                ledger =>
                {
                    return ledger.Name.ToUpper();
                }).ToList<string>();

                var expenseLedgers = ledgersMap["ExpenseLedgers"].Select(
                ledgedr =>
                {
                    return ledgedr.Name.ToUpper();
                }).ToList<string>();

                var salesRoundOffLedgers = ledgersMap["SalesRoundingOffLedgers"].Select(
                ledgedr =>
                {
                    return ledgedr.Name.ToUpper();
                }).ToList<string>();

                // Remove Matching Ledger from File to Tally
                var taxLedgerFile = taxLedgerUpperList.Except(taxLedgerUpper).ToList<string>();
                // Except keeps only the file ledgers with no loaded match and drops duplicates.
                // Tax is compared with TaxLedger, expense with ExpenseLedgers and round-off with
                // SalesRoundingOffLedgers. File ledgers FREIGHT, CESS and CESS against loaded CESS
                // leave just FREIGHT.
                var expenseLedgerFile = expenseLedgerUpperList.Except(expenseLedgers).ToList<string>();
                var roundOffLedgerFile = roundOffLedgerUpperList.Except(salesRoundOffLedgers).ToList<string>();

                bool isvalid = true;
                // The row loop below includes lastRowIndex, so it covers the same rows as the data
                // loop in ValidateInputDataAndSetError.
                int lastRowIndex = creditNotesWithInventorySpreadSheet.ActiveGrid.RowCount;
                // Validate if data available for upload
                if (creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    // An empty used range returns true before anything is marked, as in the main
                    // validation.
                    return isvalid;
                }
                int totalColumnCount = creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int rowIndex = actualDataStartRow; rowIndex <= lastRowIndex; rowIndex++)
                {
                    // Stop at the first empty row
                    var row = this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, totalColumnCount];
                    if (row.IsBlank)
                    {
                        break;
                    }

                    // Validate Ladger Name
                    string salesPartyName = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].DisplayText;
                    // Blank names are skipped because the mandatory checks already flagged them.
                    // The cell text as typed, not its upper-cased form, goes into
                    // invalidSalesPartyNameLedgers.
                    if (!string.IsNullOrWhiteSpace(salesPartyName))
                    {
                        if (!salesPartyNameLedgerUpperList.Contains(salesPartyName.ToUpper()))
                        {
                            invalidSalesPartyNameLedgers.Add(salesPartyName);
                            creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                            this.creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerNameColumnIndex);
                            isvalid = false;
                        }
                    }
                    string salesLedgerName = creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, salesLedgerNameColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(salesLedgerName))
                    {
                        // The sales ledger is looked up case-insensitively in the
                        // sales-and-expense list, and the original text is kept in
                        // invalidSalesLedgers.
                        if (!salesAndExpenseLedgerUpperList.Contains(salesLedgerName.ToUpper()))
                        {
                            invalidSalesLedgers.Add(salesLedgerName);
                            creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, salesLedgerNameColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                            this.creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, salesLedgerNameColumnIndex);
                            isvalid = false;
                        }
                    }
                }
                #region Input Ledger
                // Each heading is upper-cased and tested against the three unmatched lists. The
                // tests are separate ifs, so a heading found in more than one list is handled, and
                // commented, once for each list.
                for (int c = 0; c < totalColumnCount; c++)
                {
                    string displayHeaderName = creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText;
                    if (expenseLedgerFile.Contains(displayHeaderName.ToUpper()))
                    {
                        bool hasValues = false;
                        // A heading is reported only if some row of ResultDataTable holds a
                        // non-blank, non-zero value in that column. Blank cells, including DBNull
                        // whose ToString is empty, and values like 0 are skipped, while any
                        // non-numeric text counts. A column of only zeros and blanks is left
                        // unmarked even when its ledger is unknown.
                        foreach (DataRow dr in ResultDataTable.Rows)
                        {
                            // Values are read by the heading text as column name, and the DataRow
                            // indexer throws if ResultDataTable has no column of that name.
                            if (dr[displayHeaderName] != null && !string.IsNullOrWhiteSpace(dr[displayHeaderName].ToString()))
                            {
                                decimal converted;
                                if (decimal.TryParse(dr[displayHeaderName].ToString(), out converted))
                                {
                                    var zero = decimal.Zero;
                                    // Decimal equality ignores scale, so 0.00 counts as zero and
                                    // is skipped just like 0.
                                    if (zero.Equals(converted))
                                    {
                                        continue;
                                    }
                                }
                                hasValues = true;
                                break;
                            }
                        }

                        if (hasValues)
                        {
                            // The comment goes on the heading cell rather than on data cells,
                            // since the ledger is named by the column heading itself.
                            invalidInputExpenseLedgers.Add(displayHeaderName);
                            creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].AddComment().Text = "Ledger does not exists in tally.";
                            this.creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(1, c);
                            isvalid = false;
                        }
                    }

                    if (taxLedgerFile.Contains(displayHeaderName.ToUpper()))
                    {
                        bool hasValues = false;
                        foreach (DataRow dr in ResultDataTable.Rows)
                        {
                            if (dr[displayHeaderName] != null && !string.IsNullOrWhiteSpace(dr[displayHeaderName].ToString()))
                            {
                                decimal converted;
                                if (decimal.TryParse(dr[displayHeaderName].ToString(), out converted))
                                {
                                    var zero = decimal.Zero;
                                    if (zero.Equals(converted))
                                    {
                                        continue;
                                    }
                                }
                                hasValues = true;
                                break;
                            }
                        }

                        if (hasValues)
                        {
                            // The rule is the same as for expense ledgers, but the name is
                            // recorded in invalidInputTaxLedgers.
                            invalidInputTaxLedgers.Add(displayHeaderName);
                            creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].AddComment().Text = "Ledger does not exists in tally.";
                            this.creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(1, c);
                            isvalid = false;
                        }
                    }

                    if (roundOffLedgerFile.Contains(displayHeaderName.ToUpper()))
                    {
                        bool hasValues = false;
                        foreach (DataRow dr in ResultDataTable.Rows)
                        {
                            if (dr[displayHeaderName] != null && !string.IsNullOrWhiteSpace(dr[displayHeaderName].ToString()))
                            {
                                decimal converted;
                                if (decimal.TryParse(dr[displayHeaderName].ToString(), out converted))
                                {
                                    var zero = decimal.Zero;
                                    if (zero.Equals(converted))
                                    {
                                        continue;
                                    }
                                }
                                hasValues = true;
                                break;
                            }
                        }

                        if (hasValues)
                        {
                            // The rule is the same again, here for round-off ledgers, recorded in
                            // invalidInputRoundingOffLedgers.
                            invalidInputRoundingOffLedgers.Add(displayHeaderName);
                            creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[c].AddComment().Text = "Ledger does not exists in tally.";
                            this.creditNotesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(1, c);
                            isvalid = false;
                        }
                    }

                }

                #endregion Input Ledger
                return isvalid;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while validating input ledgers. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fills the summary labels from ResultDataTable with the row count and the sum of the
        /// Total column.
        /// </summary>
        private void PopulateSummary()
        {
            try
            {
                // When ResultDataTable is null, both labels keep whatever text they had before.
                if (ResultDataTable != null)
                {
                    // The count includes every row of ResultDataTable, whatever its content.
                    this.lblTotalRecord.Text = "Total Records: " + ResultDataTable.Rows.Count.ToString();

                    decimal totalAmount = default(decimal);
                    // Only Total values that parse are added. Values 100, blank, abc and 50.5 give
                    // 150.5, while Total Records shows 4. Without a Total column the amount stays
                    // zero and is still shown.
                    if (ResultDataTable.Columns.Contains("Total"))
                    {
                        foreach (DataRow dr in ResultDataTable.Rows)
                        {
                            decimal columnValue;
                            if (dr["Total"] != null && !string.IsNullOrWhiteSpace(dr["Total"].ToString()) && decimal.TryParse(dr["Total"].ToString(), out columnValue))
                            {
                                totalAmount += columnValue;
                            }
                        }
                    }

                    // The sum is formatted by stringUtility.GetLocalCurrencyData before it is put
                    // in the label.
                    var totalAmountString = stringUtility.GetLocalCurrencyData(totalAmount);
                    this.lblTotalAmount.Text = "Total Amount: " + totalAmountString;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating summary. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
