/*
 * Checks a purchase spreadsheet before import and prepares the CSV template it is built from.
 * ValidateInputDataAndSetError finds the required headers in row 1 and stores their 1-based
 * positions in form fields. It then walks the data rows, marking each bad cell with a cell comment
 * and a redraw, and finally calls ValidationInputLedgers, which depends on those stored positions
 * and so must run after the header scan. Ledger validation compares ledger names from the loader
 * and from the header row against the ledgers held in ledgersMap, upper-casing both sides so that
 * matching ignores case. The Set methods open the template at CsvTemplateFilePath with XlsIO: two
 * read the row-2 value under a matching header into inputLedgers, and one writes a hidden, sorted
 * list sheet, attaches it as a dropdown and saves the template over itself.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;

namespace JaldeTix
{
    public partial class PurchaseForm : Form
    {
        /// <summary>
        /// Returns true only when every required header is found and no row or ledger check fails.
        /// A missing header returns at once with its own message; otherwise errorMessage ends up as
        /// the generic verification message once any cell is flagged. Failing cells are not
        /// collected; they are marked in place so the user sees them on the grid. Any exception is
        /// logged and rethrown.
        /// </summary>
        private bool ValidateInputDataAndSetError(out string errorMessage)
        {
            try
            {
                bool valid = true;
                errorMessage = string.Empty;
                // Every index is reset to -1 before the scan, so a header removed since the last
                // run is reported missing instead of keeping its position from the previous call.
                supplierNameColumnIndex = -1;
                supplierGstInColumnIndex = -1;
                statusColumnIndex = -1;
                statusCommentsColumnIndex = -1;
                totalColumnIndex = -1;
                narrationColumnIndex = -1;
                roundOffColumnIndex = -1;
                invoiceDateColumnIndex = -1;
                invoiceNumberColumnIndex = -1;
                purchaseChildVoucherTypeColumnIndex = -1;
                // Rejects a sheet whose used rows do not reach the rows before the data; for
                // example, with actualDataStartRow 3, a sheet using only one row fails here.
                if (purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count() < actualDataStartRow - 1)
                {
                    errorMessage = "Purchase sheet is invalid and has does not have column values.";
                    return false;
                }
                // The header width is taken from row 1 and reused below as the right edge of each
                // row's blank test.
                var columns = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // The header collection is indexed from 0 while Range addressing is 1-based, so
                // each match stores c + 1. If a header appears twice, the rightmost one wins
                // because later matches overwrite earlier ones.
                for (int c = 0; c < columns; c++)
                {
                    if ("Supplier_Name".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        supplierNameColumnIndex = c + 1;
                    }
                    if ("Supplier_GSTIN".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        supplierGstInColumnIndex = c + 1;
                    }
                    if ("Status".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        statusColumnIndex = c + 1;
                    }
                    if ("StatusComments".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        statusCommentsColumnIndex = c + 1;
                    }
                    if ("Narration".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        narrationColumnIndex = c + 1;
                    }
                    if ("Invoice_Date".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        invoiceDateColumnIndex = c + 1;
                    }
                    if ("Invoice_Number".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        invoiceNumberColumnIndex = c + 1;
                    }
                    // The round-off column is not found by name; it is taken to be the column just
                    // left of Total. With Total at zero-based c = 9 (sheet column 10), round-off
                    // becomes sheet column 9.
                    if ("Total".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        roundOffColumnIndex = c;
                        totalColumnIndex = c + 1;
                    }
                    if ("Voucher_Type".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText))
                    {
                        purchaseChildVoucherTypeColumnIndex = c + 1;
                    }
                }
                // These checks run in a fixed order and stop at the first missing header, so only
                // one missing column is reported per run; Supplier_GSTIN is located above but not
                // required here.
                if (supplierNameColumnIndex == -1)
                {
                    errorMessage = "Supplier_Name column does not exists.";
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
                if (narrationColumnIndex == -1)
                {
                    errorMessage = "Narration column does not exists.";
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
                if (purchaseChildVoucherTypeColumnIndex == -1)
                {
                    errorMessage = "Voucher_Type column does not exists.";
                    return false;
                }
                // Data rows run from actualDataStartRow through the last used row inclusive and
                // stop early at the first completely blank row, so rows after a gap are never
                // checked.
                int rows = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                for (int r = actualDataStartRow; r < rows + 1; r++)
                {
                    if (purchaseSpreadSheet.ActiveSheet.Range[r, 1, r, columns].IsBlank)
                    {
                        break;
                    }
                    // The checks below are independent: a row is still checked after a failure, so
                    // one pass can mark several cells, and valid only ever moves from true to
                    // false.
                    if (string.IsNullOrWhiteSpace(purchaseSpreadSheet.ActiveSheet.Range[r, invoiceDateColumnIndex].DisplayText))
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[r, invoiceDateColumnIndex].AddComment().Text = "Invoice Date is not at per DD-MMM-YY format.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(r, invoiceDateColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        valid = false;
                    }
                    if (string.IsNullOrWhiteSpace(purchaseSpreadSheet.ActiveSheet.Range[r, invoiceNumberColumnIndex].DisplayText))
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[r, invoiceNumberColumnIndex].AddComment().Text = "Kindly provide valid Invoice Number.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(r, invoiceNumberColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        valid = false;
                    }
                    if (string.IsNullOrWhiteSpace(purchaseSpreadSheet.ActiveSheet.Range[r, supplierNameColumnIndex].DisplayText))
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[r, supplierNameColumnIndex].AddComment().Text = "Kindly select valid supplier name.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(r, supplierNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        valid = false;
                    }
                    if (string.IsNullOrWhiteSpace(purchaseSpreadSheet.ActiveSheet.Range[r, purchaseChildVoucherTypeColumnIndex].DisplayText))
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[r, purchaseChildVoucherTypeColumnIndex].AddComment().Text = "Kindly provide valid voucher type.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(r, purchaseChildVoucherTypeColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        valid = false;
                    }
                    // A blank voucher type was already flagged above; only non-blank values are
                    // checked against purchaseChildVoucherTypes, so a cell never gets both
                    // messages.
                    string prchVchType = purchaseSpreadSheet.ActiveSheet.Range[r, purchaseChildVoucherTypeColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(prchVchType))
                    {
                        if (!purchaseChildVoucherTypes.Contains(prchVchType))
                        {
                            purchaseSpreadSheet.ActiveSheet.Range[r, purchaseChildVoucherTypeColumnIndex].AddComment().Text = "Voucher Type does not exists in tally.";
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(r, purchaseChildVoucherTypeColumnIndex);
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            valid = false;
                        }
                    }
                    // Only a blank value or the exact, case-sensitive text NotStarted passes; for
                    // example, notstarted or Done is flagged.
                    string status = purchaseSpreadSheet.ActiveSheet.Range[r, statusColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(status))
                    {
                        if (!"NotStarted".Equals(status))
                        {
                            purchaseSpreadSheet.ActiveSheet.Range[r, statusColumnIndex].AddComment().Text = "Status value is incorrect. It should be NotStarted or blank.";
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(r, statusColumnIndex);
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            valid = false;
                        }
                    }
                    string totalCellValue = purchaseSpreadSheet.ActiveSheet.Range[r, totalColumnIndex].DisplayText;
                    // When Total is blank or cannot be parsed, totalAmount stays 0 because
                    // TryParse yields 0 on failure, so the balance check below flags the same cell
                    // again if the debit sum is non-zero.
                    decimal totalAmount = 0;
                    if (string.IsNullOrWhiteSpace(totalCellValue))
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[r, totalColumnIndex].AddComment().Text = "Total value can not be blank.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(r, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        valid = false;
                    }
                    else if (!decimal.TryParse(totalCellValue, out totalAmount))
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[r, totalColumnIndex].AddComment().Text = "Total value is not a valid decimal.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(r, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        valid = false;
                    }
                    decimal totalDebitAmount = 0;
                    // Every column strictly between Narration and Total counts as a debit,
                    // including the round-off column just left of Total. With Narration at 5 and
                    // Total at 10, columns 6 through 9 are summed. The sum uses RoundingCellValue,
                    // while the parse check reads the cell's display text.
                    for (int c = narrationColumnIndex + 1; c < totalColumnIndex; c++)
                    {
                        decimal value = RoundingCellValue(r, c);
                        totalDebitAmount += value;
                        string cellValue = purchaseSpreadSheet.ActiveSheet.Range[r, c].DisplayText;
                        if (!string.IsNullOrWhiteSpace(cellValue))
                        {
                            decimal amount;
                            if (!decimal.TryParse(cellValue, out amount))
                            {
                                purchaseSpreadSheet.ActiveSheet.Range[r, c].AddComment().Text = "Decimal values are invalid.";
                                purchaseSpreadSheet.ActiveGrid.InvalidateCell(r, c);
                                errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                                valid = false;
                            }
                        }
                    }
                    // Exact decimal comparison: a Total of 1180.00 against debits of 1000 + 180 +
                    // 0 passes, while a difference of 0.01 fails. The comment shows the computed
                    // sum so the user can correct either side.
                    if ((totalAmount - totalDebitAmount) != 0)
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[r, totalColumnIndex].AddComment().Text = $"Total value is not matching. Total debit amount is: {totalDebitAmount.ToString()}";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(r, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        valid = false;
                    }
                }
                // Ledger checks run even when row checks have already failed, so every problem is
                // marked in one pass; they rely on the column indexes set above.
                if (ValidationInputLedgers() == false)
                {
                    errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                    valid = false;
                }
                return valid;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while marking error for invalid input ledgers. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Returns false when a ledger named in the input is missing from ledgersMap and is
        /// actually used. Input ledgers come from PreProcessorLoader, grouped by category key. Each
        /// key must exist: First throws InvalidOperationException and the dictionary indexer throws
        /// KeyNotFoundException, and either is logged and rethrown. Names are upper-cased on both
        /// sides so matching ignores case.
        /// </summary>
        private bool ValidationInputLedgers()
        {
            try
            {
                Dictionary<string, List<string>> validInputLedgers = this.PreProcessorLoader.GetInputLedgers();
                List<string> validPurchaseLedgers = validInputLedgers.First(l => "Purchase".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                List<string> validPurchaseNameLedgers = validInputLedgers.First(l => "PurchasePartyNameLedgers".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                List<string> validTaxLedgers = validInputLedgers.First(l => "Duties and Taxes".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                List<string> validExpenseLedgers = validInputLedgers.First(l => "Expenses / Income".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                List<string> validRoundingOffLedgers = validInputLedgers["Rounding Off"].Select(l => l.ToUpper()).ToList();
                List<string> activeTaxLedgers = ledgersMap["TaxLedger"].Select(l => l.Name.ToUpper()).ToList();
                List<string> activeExpenseLedgers = ledgersMap["PurchaseAndExpenseLedger"].Select(l => l.Name.ToUpper()).ToList();
                // A purchase ledger is accepted if it appears among the tax, purchase-and-expense
                // or expense ledgers, so this union must be built before the Except below.
                activeExpenseLedgers = activeTaxLedgers.Union(activeExpenseLedgers).Union(ledgersMap["ExpenseLedgers"].Select(l => l.Name.ToUpper())).ToList();
                List<string> activeRoundingOffLedgers = ledgersMap["PurchaseRoundingOffLedgers"].Select(l => l.Name.ToUpper()).ToList();
                // Except yields the input names missing from the active set, without duplicates;
                // for example, input {A, B, B} against active {A} gives {B}.
                List<string> invalidPurchaseLedgers = validPurchaseLedgers.Except(activeExpenseLedgers).ToList();
                List<string> invalidPurchasePartyNameLedgers = validPurchaseNameLedgers.Except(ledgersMap["PurchasePartyNameLedgers"].Select(l => l.Name.ToUpper())).ToList();
                List<string> invalidTaxLedgers = validTaxLedgers.Except(activeTaxLedgers).ToList();
                List<string> invalidExpenseLedgers = validExpenseLedgers.Except(ledgersMap["ExpenseLedgers"].Select(l => l.Name.ToUpper())).ToList();
                List<string> invalidRoundingOffLedgers = validRoundingOffLedgers.Except(activeRoundingOffLedgers).ToList();
                var valid = true;
                // This loop is bounded by the grid's row count rather than the used range, and
                // stops at the first blank row as the row checks do. It reuses
                // supplierNameColumnIndex, so ValidateInputDataAndSetError must have set it first.
                var rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;
                var columns = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int r = actualDataStartRow; r <= rowCount; r++)
                {
                    if (purchaseSpreadSheet.ActiveSheet.Range[r, 1, r, columns].IsBlank)
                    {
                        break;
                    }
                    string supplierPartyValue = purchaseSpreadSheet.ActiveSheet.Range[r, supplierNameColumnIndex].DisplayText;
                    // Supplier names are matched ignoring case, but the text as typed is what gets
                    // added to invalidInputPurchasePartyNameLedgers.
                    if (!string.IsNullOrWhiteSpace(supplierPartyValue) && invalidPurchasePartyNameLedgers.Contains(supplierPartyValue.ToUpper()))
                    {
                        invalidInputPurchasePartyNameLedgers.Add(supplierPartyValue);
                        purchaseSpreadSheet.ActiveSheet.Range[r, supplierNameColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(r, supplierNameColumnIndex);
                        valid = false;
                    }
                }
                // Each header is checked against every invalid category on its own, so a name
                // listed in more than one category is marked once per category.
                for (int c = 0; c < columns; c++)
                {
                    // The upper-cased header text is used both for the list lookups and as the
                    // column name when reading ResultDataTable.
                    string columnName = purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[c].DisplayText.ToUpper();
                    if (invalidPurchaseLedgers.Contains(columnName))
                    {
                        // An unknown ledger column counts as an error only if it is used. A null
                        // DataTable value reads as DBNull, whose text is empty and is skipped, and
                        // parseable zeros are also skipped. So values such as blank, 0 and 0.00
                        // leave the column unflagged, while 12.5 or any unparsable text flags it
                        // and ends the scan.
                        bool errorLedgerFound = false;
                        foreach (System.Data.DataRow dataRow in ResultDataTable.Rows)
                        {
                            if (dataRow[columnName] != null)
                            {
                                string? cellValue = dataRow[columnName].ToString();
                                if (!string.IsNullOrWhiteSpace(cellValue))
                                {
                                    decimal amount;
                                    if (decimal.TryParse(cellValue, out amount))
                                    {
                                        if (decimal.Zero.Equals(amount))
                                            continue;
                                    }
                                    errorLedgerFound = true;
                                    break;
                                }
                            }
                        }
                        if (errorLedgerFound)
                        {
                            // The upper-cased header is recorded, unlike supplier names, which
                            // keep their typed case.
                            invalidInputPurchaseLedgers.Add(columnName);
                            purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[c].AddComment().Text = "Ledger does not exists in tally.";
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(1, c);
                            valid = false;
                        }
                    }
                    // Applies the same usage test as for purchase ledgers to expense-category
                    // columns, recording hits in invalidInputExpenseLedgers.
                    if (invalidExpenseLedgers.Contains(columnName))
                    {
                        bool errorLedgerFound = false;
                        foreach (System.Data.DataRow dataRow in ResultDataTable.Rows)
                        {
                            if (dataRow[columnName] != null)
                            {
                                string? cellValue = dataRow[columnName].ToString();
                                if (!string.IsNullOrWhiteSpace(cellValue))
                                {
                                    decimal amount;
                                    if (decimal.TryParse(cellValue, out amount))
                                    {
                                        if (decimal.Zero.Equals(amount))
                                            continue;
                                    }
                                    errorLedgerFound = true;
                                    break;
                                }
                            }
                        }
                        if (errorLedgerFound)
                        {
                            invalidInputExpenseLedgers.Add(columnName);
                            purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[c].AddComment().Text = "Ledger does not exists in tally.";
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(1, c);
                            valid = false;
                        }
                    }
                    // Applies the same usage test to tax-ledger columns, recording hits in
                    // invalidInputTaxLedgers.
                    if (invalidTaxLedgers.Contains(columnName))
                    {
                        bool errorLedgerFound = false;
                        foreach (System.Data.DataRow dataRow in ResultDataTable.Rows)
                        {
                            if (dataRow[columnName] != null)
                            {
                                string? cellValue = dataRow[columnName].ToString();
                                if (!string.IsNullOrWhiteSpace(cellValue))
                                {
                                    decimal amount;
                                    if (decimal.TryParse(cellValue, out amount))
                                    {
                                        if (decimal.Zero.Equals(amount))
                                            continue;
                                    }
                                    errorLedgerFound = true;
                                    break;
                                }
                            }
                        }
                        if (errorLedgerFound)
                        {
                            invalidInputTaxLedgers.Add(columnName);
                            purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[c].AddComment().Text = "Ledger does not exists in tally.";
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(1, c);
                            valid = false;
                        }
                    }
                    // Applies the same usage test to rounding-off columns, recording hits in
                    // invalidInputRoundingOffLedgers.
                    if (invalidRoundingOffLedgers.Contains(columnName.ToUpper()))
                    {
                        bool errorLedgerFound = false;
                        foreach (System.Data.DataRow dataRow in ResultDataTable.Rows)
                        {
                            if (dataRow[columnName] != null)
                            {
                                string? cellValue = dataRow[columnName].ToString();
                                if (!string.IsNullOrWhiteSpace(cellValue))
                                {
                                    decimal amount;
                                    if (decimal.TryParse(cellValue, out amount))
                                    {
                                        if (decimal.Zero.Equals(amount))
                                            continue;
                                    }
                                    errorLedgerFound = true;
                                    break;
                                }
                            }
                        }
                        if (errorLedgerFound)
                        {
                            invalidInputRoundingOffLedgers.Add(columnName);
                            purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[c].AddComment().Text = "Ledger does not exists in tally.";
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(1, c);
                            valid = false;
                        }
                    }
                }
                return valid;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while validating input ledgers. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Reads the template's row-2 value under each Rounding Off header, matched ignoring case,
        /// and stores the list in inputLedgers under the key Rounding Off, the same key name that
        /// ValidationInputLedgers looks up.
        /// </summary>
        private void SetInputRoundingOffLedgers()
        {
            try
            {
                List<string> roundingOffLedgers = new List<string>();
                using (var excelEngine = new Syncfusion.XlsIO.ExcelEngine())
                {
                    var application = excelEngine.Excel;
                    application.DefaultVersion = Syncfusion.XlsIO.ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    Syncfusion.XlsIO.IWorksheet workSheet = application.Workbooks[0].Worksheets[0];
                    // The template is read only when the on-screen grid has rows; otherwise an
                    // empty list is still stored and replaces any earlier entry.
                    if (purchaseSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columns = workSheet.UsedRange.Columns.Count();
                        // This scan includes the last used column (c <= columns), unlike the
                        // matching scans in the two methods below.
                        for (int c = 1; c <= columns; c++)
                        {
                            if ("Rounding Off".ToUpper().Equals(workSheet.Range[1, c].Value.ToUpper()))
                            {
                                roundingOffLedgers.Add(workSheet.Range[2, c].Value);
                            }
                        }
                    }
                    this.inputLedgers["Rounding Off"] = roundingOffLedgers;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting input rounding off ledgers. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Adds a dropdown of sorted rounding-off ledger names to each Rounding Off column of the
        /// template, backed by a hidden sheet, then saves the template over itself. Does nothing
        /// when ledgersMap has no PurchaseRoundingOffLedgers entry.
        /// </summary>
        private void SetRoundingOffDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("PurchaseRoundingOffLedgers"))
                {
                    return;
                }
                List<int> roundingOffColumns = new List<int>();
                using (var excelEngine = new Syncfusion.XlsIO.ExcelEngine())
                {
                    var application = excelEngine.Excel;
                    application.DefaultVersion = Syncfusion.XlsIO.ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    Syncfusion.XlsIO.IWorkbook workBook = application.Workbooks[0];
                    Syncfusion.XlsIO.IWorksheet workSheet = workBook.Worksheets[0];
                    if (purchaseSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columns = workSheet.UsedRange.Columns.Count();
                        // Columns run from 1 up to one less than the used column count.
                        for (int c = 1; c < columns; c++)
                        {
                            if ("Rounding Off".ToUpper().Equals(workSheet.Range[1, c].Value.ToUpper()))
                            {
                                roundingOffColumns.Add(c);
                            }
                        }
                    }
                    foreach (int rc in roundingOffColumns)
                    {
                        // The dropdown is attached to the cell in the row just above
                        // actualDataStartRow in each matched column.
                        var dv = workSheet.Range[actualDataStartRow - 1, rc].DataValidation;
                        List<string> roundingOffLedgers = ledgersMap["PurchaseRoundingOffLedgers"].Select(l => l.Name).ToList();
                        roundingOffLedgers.Sort();
                        // The hidden list sheet is created once, then cleared and rewritten on
                        // each pass, so with several Rounding Off columns every dropdown points at
                        // the same list.
                        if (workBook.Worksheets.Where(w => "PURCHASE_ROUNDING_OFF_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workBook.Worksheets.Create("PURCHASE_ROUNDING_OFF_LEDGERS");
                        }
                        Syncfusion.XlsIO.IWorksheet worksheet = workBook.Worksheets["PURCHASE_ROUNDING_OFF_LEDGERS"];
                        worksheet.Clear();
                        worksheet.Visibility = Syncfusion.XlsIO.WorksheetVisibility.Hidden;
                        // With no ledgers, the sheet stays empty and that cell's validation is
                        // left unchanged.
                        if (roundingOffLedgers.Count > 0)
                        {
                            var range = worksheet.Range;
                            int rowNumber = 0;
                            foreach (var name in roundingOffLedgers)
                            {
                                range[++rowNumber, 1].Value = name;
                            }

                            dv.AllowType = Syncfusion.XlsIO.ExcelDataType.List;
                            // The list source is the sheet's used range, which after the clear
                            // holds exactly the names written above in column A, rows 1 to n.
                            dv.DataRange = worksheet.UsedRange;
                            // With the error box off and a warning style, a typed value that is
                            // not in the list is still accepted; the list is offered, not
                            // enforced.
                            dv.ShowErrorBox = false;
                            dv.IsPromptBoxVisible = true;
                            dv.ShowPromptBox = true;
                            dv.ErrorStyle = Syncfusion.XlsIO.ExcelErrorStyle.Warning;
                        }
                    }
                    // The template is saved even when no matching column was found, rewriting the
                    // file at the same path.
                    workBook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting expense dropdown values. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Collects the row-2 value under every Expenses / Income header in the template, matched
        /// ignoring case, into inputLedgers under Expenses / Income. The scan stops one column
        /// short of the used count, and an empty grid stores an empty list.
        /// </summary>
        private void SetInputExpenseLedgers()
        {
            try
            {
                List<string> expenseNames = new List<string>();
                using (var excelEngine = new Syncfusion.XlsIO.ExcelEngine())
                {
                    var application = excelEngine.Excel;
                    application.DefaultVersion = Syncfusion.XlsIO.ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    Syncfusion.XlsIO.IWorksheet workSheet = application.Workbooks[0].Worksheets[0];
                    if (purchaseSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columns = workSheet.UsedRange.Columns.Count();
                        for (int c = 1; c < columns; c++)
                        {
                            if ("Expenses / Income".ToUpper().Equals(workSheet.Range[1, c].Value.ToUpper()))
                            {
                                expenseNames.Add(workSheet.Range[2, c].Value);
                            }
                        }
                    }
                    this.inputLedgers["Expenses / Income"] = expenseNames;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting input expense ledgers. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
