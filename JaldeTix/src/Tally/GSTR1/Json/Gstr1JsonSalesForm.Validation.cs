/*
 * Checks the sales sheet shown in the form's spreadsheet control and marks every bad cell with a
 * cell comment, then redraws that cell so the user can fix the data and verify again.
 * ValidateInputDataAndSetError finds the header columns, checks each data row, and then calls
 * ValidationInputLedgers. That second pass reads the column index fields the first pass sets, so
 * it only works after it. The remaining methods open the template workbook at CsvTemplateFilePath:
 * two collect ledger names listed under a category header into inputLedgers, and one writes a
 * hidden list sheet for a rounding-off dropdown and saves the template back. Each method logs any
 * exception and rethrows it.
 */
using BusinessEntity;
using BusinessLayer;
using Syncfusion.Data.Extensions;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime;
using System.Windows.Forms;
using Utility;
namespace JaldeTix.Tally.GSTR1.Json
{
    public partial class Gstr1JsonSalesForm: Form
    {
        /// <summary>
        /// Returns true only when all required headers exist and no row or ledger check failed. The
        /// header checks return at the first missing column. The row checks only clear isValid and
        /// keep going, so one run marks every bad cell in the sheet. The errorMessage out value is
        /// always assigned, and is empty on success.
        /// </summary>
        private bool ValidateInputDataAndSetError(out string errorMessage)
        {
            try
            {
                bool isValid = true;
                errorMessage = string.Empty;
                // Reset every index to -1 before the header scan, so a column that has disappeared
                // since an earlier run is reported as missing instead of keeping its old position.
                placeOfSupplyColumnIndex = -1;
                cessColumnIndex = -1;
                customerNameColumnIndex = -1;
                statusColumnIndex = -1;
                statusCommentsColumnIndex = -1;
                totalColumnIndex = -1;
                narrationColumnIndex = -1;
                roundOffColumnIndex = -1;
                invoiceDateColumnIndex = -1;
                invoiceNumberColumnIndex = -1;
                salesChildVoucherTypeColumnIndex = -1;
                // A used range with fewer rows than actualDataStartRow - 1 cannot even hold the
                // header rows, so no column lookup is attempted.
                if (salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() < actualDataStartRow - 1)
                {
                    errorMessage = "Sales sheet is invalid and has does not have column values.";
                    return false;
                }
                // The header width comes from row 1 of the used range. The same count bounds the
                // blank-row test below and the header scan in ValidationInputLedgers.
                int columnCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // i is the zero-based position in the header row. Each match stores i + 1, because
                // the Range[row, column] lookups below are one-based. For example, Customer_Name
                // in the third header cell gives customerNameColumnIndex 3.
                for (int i = 0; i < columnCount; i++)
                {
                    // Header matching is exact and case-sensitive. If a name appears twice, the
                    // later column wins.
                    if ("Customer_Name".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        customerNameColumnIndex = i + 1;
                    }
                    if ("Status".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        statusColumnIndex = i + 1;
                    }
                    if ("StatusComments".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        statusCommentsColumnIndex = i + 1;
                    }
                    if ("Narration".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        narrationColumnIndex = i + 1;
                    }
                    if ("Invoice_Date".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        invoiceDateColumnIndex = i + 1;
                    }
                    if ("Invoice_Number".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        invoiceNumberColumnIndex = i + 1;
                    }
                    if ("Place_of_Supply".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        placeOfSupplyColumnIndex = i + 1;
                    }
                    if ("Cess".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        cessColumnIndex = i + 1;
                    }
                    if ("Total".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        // The round-off column is taken to be the one just left of Total, in
                        // one-based terms. If Total is at zero-based position 9, totalColumnIndex
                        // is 10 and roundOffColumnIndex is 9.
                        roundOffColumnIndex = i;
                        totalColumnIndex = (i + 1);
                    }
                    if ("Voucher_Type".Equals(salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        salesChildVoucherTypeColumnIndex = i + 1;
                    }
                }
                // Missing headers are reported one at a time in this fixed order, and only the
                // first missing one appears in errorMessage.
                if (customerNameColumnIndex == -1)
                {
                    errorMessage = "Customer_Name column does not exists.";
                    return false;
                }
                if (cessColumnIndex == -1)
                {
                    errorMessage = "Cess column does not exists.";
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
                if (placeOfSupplyColumnIndex == -1)
                {
                    errorMessage = "Place_of_Supply column does not exists.";
                    return false;
                }
                if (salesChildVoucherTypeColumnIndex == -1)
                {
                    errorMessage = "Voucher_Type column does not exists.";
                    return false;
                }
                // lastRow is the used-range row count and is inclusive, hence the + 1 in the loop
                // bound.
                int lastRow = salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                for (int rowNumber = actualDataStartRow; rowNumber < lastRow + 1; rowNumber++)
                {
                    // Data rows end at the first row whose cells 1..columnCount are all blank. Any
                    // rows after that gap are not checked.
                    if (salesSpreadSheet.ActiveSheet.Range[rowNumber, 1, rowNumber, columnCount].IsBlank)
                    {
                        break;
                    }
                    string invoiceDate = salesSpreadSheet.ActiveSheet.Range[rowNumber, invoiceDateColumnIndex].DisplayText;
                    // Only emptiness is tested here. Any non-blank text passes, whatever the note
                    // text says about format.
                    if (string.IsNullOrWhiteSpace(invoiceDate))
                    {
                        (salesSpreadSheet.ActiveSheet.Range[rowNumber, invoiceDateColumnIndex].AddComment() as ITextBox).Text = "Invoice Date is not at per DD-MMM-YY format.";
                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowNumber, invoiceDateColumnIndex);
                        // Every row-level failure writes the same summary message. The details
                        // live only in the cell comments.
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }
                    string invoiceNumber = salesSpreadSheet.ActiveSheet.Range[rowNumber, invoiceNumberColumnIndex].DisplayText;
                    if (string.IsNullOrWhiteSpace(invoiceNumber))
                    {
                        (salesSpreadSheet.ActiveSheet.Range[rowNumber, invoiceNumberColumnIndex].AddComment() as ITextBox).Text = "Kindly provide valid Invoice Number.";
                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowNumber, invoiceNumberColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }
                    string customerName = salesSpreadSheet.ActiveSheet.Range[rowNumber, customerNameColumnIndex].DisplayText;
                    if (string.IsNullOrWhiteSpace(customerName))
                    {
                        (salesSpreadSheet.ActiveSheet.Range[rowNumber, customerNameColumnIndex].AddComment() as ITextBox).Text = "Kindly select valid customer name.";
                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowNumber, customerNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }
                    string salesVoucherType = salesSpreadSheet.ActiveSheet.Range[rowNumber, salesChildVoucherTypeColumnIndex].DisplayText;
                    if (string.IsNullOrWhiteSpace(salesVoucherType))
                    {
                        (salesSpreadSheet.ActiveSheet.Range[rowNumber, salesChildVoucherTypeColumnIndex].AddComment() as ITextBox).Text = "Kindly provide valid voucher type.";
                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowNumber, salesChildVoucherTypeColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }
                    // The value is read again, so a voucher type that is blank gets only the blank
                    // comment and is not also tested against salesChildVoucherTypes.
                    salesVoucherType = salesSpreadSheet.ActiveSheet.Range[rowNumber, salesChildVoucherTypeColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(salesVoucherType))
                    {
                        if (!salesChildVoucherTypes.Contains(salesVoucherType))
                        {
                            (salesSpreadSheet.ActiveSheet.Range[rowNumber, salesChildVoucherTypeColumnIndex].AddComment() as ITextBox).Text = "Voucher Type does not exists in tally.";
                            salesSpreadSheet.ActiveGrid.InvalidateCell(rowNumber, salesChildVoucherTypeColumnIndex);
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            isValid = false;
                        }
                    }
                    string status = salesSpreadSheet.ActiveSheet.Range[rowNumber, statusColumnIndex].DisplayText;
                    // A blank status is accepted. Any non-blank value must be exactly "NotStarted"
                    // to pass.
                    if (!string.IsNullOrWhiteSpace(status))
                    {
                        if (!"NotStarted".Equals(status))
                        {
                            (salesSpreadSheet.ActiveSheet.Range[rowNumber, statusColumnIndex].AddComment() as ITextBox).Text = "Status value is incorrect. It should be NotStarted or blank.";
                            salesSpreadSheet.ActiveGrid.InvalidateCell(rowNumber, statusColumnIndex);
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            isValid = false;
                        }
                    }

                    var totalInputVal = salesSpreadSheet.ActiveSheet.Range[rowNumber, totalColumnIndex].DisplayText;
                    // totalAmount stays 0 when Total is blank or fails to parse. The sum check
                    // further down still runs with that 0, so those rows usually fail the match
                    // too.
                    decimal totalAmount = new decimal(0);
                    if (string.IsNullOrWhiteSpace(totalInputVal))
                    {
                        (salesSpreadSheet.ActiveSheet.Range[rowNumber, totalColumnIndex].AddComment() as ITextBox).Text = "Total value can not be blank.";
                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowNumber, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }
                    else if (!decimal.TryParse(totalInputVal, out totalAmount))
                    {
                        (salesSpreadSheet.ActiveSheet.Range[rowNumber, totalColumnIndex].AddComment() as ITextBox).Text = "Total value is not a valid decimal.";
                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowNumber, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }
                    decimal totalDebitAmount = new decimal(0);
                    // The ledger amounts are the columns strictly between Narration and Total,
                    // which includes the round-off column. With Narration at 5 and Total at 10,
                    // columns 6 through 9 are summed.
                    for (int i = narrationColumnIndex + 1; i < totalColumnIndex; i++)
                    {
                        // The sum uses RoundingCellValue for each cell, while the parse check
                        // below tests the raw display text of the same cell.
                        var ledgerColumnCellValue = RoundingCellValue(rowNumber, i);
                        totalDebitAmount += ledgerColumnCellValue;
                        string cellInputVal = salesSpreadSheet.ActiveSheet.Range[rowNumber, i].DisplayText;
                        if (!string.IsNullOrWhiteSpace(cellInputVal))
                        {
                            decimal cellDecimalVal = new decimal(0);
                            // Blank ledger cells are skipped. Only non-blank text that
                            // decimal.TryParse rejects is flagged.
                            if (!decimal.TryParse(cellInputVal, out cellDecimalVal))
                            {
                                (salesSpreadSheet.ActiveSheet.Range[rowNumber, i].AddComment() as ITextBox).Text = "Decimal values are invalid.";
                                salesSpreadSheet.ActiveGrid.InvalidateCell(rowNumber, i);
                                errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                                isValid = false;
                            }
                        }
                    }

                    // An exact decimal comparison. For example, ledger cells giving 100, 9 and 9
                    // sum to 118, so a Total of 118 passes and 118.01 is flagged with the computed
                    // 118 in the comment.
                    if ((totalAmount - totalDebitAmount) != decimal.Zero)
                    {
                        (salesSpreadSheet.ActiveSheet.Range[rowNumber, totalColumnIndex].AddComment() as ITextBox).Text = string.Format("Total value is not matching. Total debit amount is: {0}", totalDebitAmount.ToString());
                        salesSpreadSheet.ActiveGrid.InvalidateCell(rowNumber, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }
                }
                // The ledger-name checks run even when row checks have already failed, so both
                // kinds of marks appear after one verification.
                if (!ValidationInputLedgers())
                {

                    errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                    isValid = false;
                }
                return isValid;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while marking error for invalid input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Compares the ledger names found in the input, grouped by category, against the ledgers
        /// in ledgersMap. It flags customer cells and header cells whose names are unknown, and
        /// records the names in the invalidInput* collections. All comparisons are on upper-cased
        /// text, so they ignore case.
        /// </summary>
        private bool ValidationInputLedgers()
        {
            try
            {
                // Enumerable.First throws InvalidOperationException if a category key is missing.
                // That exception is logged and rethrown below.
                var dataValidationLedgerNames = PreProcessorLoader.GetInputLedgers();
                var salesLedgerNames = dataValidationLedgerNames.First(l => "Sales".Equals(l.Key)).Value.Select(l=>l.ToUpper()).ToList();
                var salesPartyLedgerNames = dataValidationLedgerNames.First(l => "SalesPartyNameLedgers".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                var taxLedgerNames = dataValidationLedgerNames.First(l => "Duties and Taxes".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                var expensesLedgerNames = dataValidationLedgerNames.First(l => "Expenses / Income".Equals(l.Key)).Value.Select(l =>l.ToUpper()).ToList();
                var roundingOffLedgerNames = dataValidationLedgerNames["Rounding Off"].Select(l => l.ToUpper()).ToList();

                var taxLedgers = ledgersMap["TaxLedger"].Select(l => l.Name.ToUpper()).ToList();
                var salesLedgers = ledgersMap["SalesAndExpenseLedger"].Select(l => l.Name.ToUpper()).ToList();
                var expenseLedgers = ledgersMap["ExpenseLedgers"].Select(l => l.Name.ToUpper()).ToList();
                var salesPartyLedgers = ledgersMap["SalesPartyNameLedgers"].Select(l => l.Name.ToUpper()).ToList();
                // A name listed under "Sales" is accepted if it is any tax, sales/expense or
                // expense ledger. The other categories are checked only against their own list.
                salesLedgers = taxLedgers.Union(salesLedgers).Union(expenseLedgers).ToList();
                var salesRoundingOffLedgers = ledgersMap["SalesRoundingOffLedgers"].Select(l => l.Name.ToUpper()).ToList();

                // Except yields each input name, once, that has no match in the known list. These
                // lists drive the flags below.
                List<string> invalidSalesLedgers = salesLedgerNames.Except(salesLedgers).ToList();
                List<string> invalidSalesPartyLedgerNames = salesPartyLedgerNames.Except(salesPartyLedgers).ToList();
                List<string> invalidtaxLedgers = taxLedgerNames.Except(taxLedgers).ToList();
                List<string> invalidexpenseLedgers = expensesLedgerNames.Except(expenseLedgers).ToList();
                List<string> invalidRoundingOffLedgers = roundingOffLedgerNames.Except(salesRoundingOffLedgers).ToList();

                var isValid = true;
                // This loop is bounded by the grid's row count, not the used range, but it still
                // stops at the first fully blank row.
                var lastRow = salesSpreadSheet.ActiveGrid.RowCount;
                int columnCount = salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int rowNumber = actualDataStartRow; rowNumber <= lastRow; rowNumber++)
                {
                    if (salesSpreadSheet.ActiveSheet.Range[rowNumber, 1, rowNumber, columnCount].IsBlank)
                    {
                        break;
                    }
                    string cellInputVal = salesSpreadSheet.ActiveSheet.Range[rowNumber, customerNameColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(cellInputVal))
                    {
                        // The lookup uses the upper-cased text, while the original text is
                        // recorded, so the collected names keep the user's casing.
                        if (invalidSalesPartyLedgerNames.Contains(cellInputVal.ToUpper()))
                        {
                            invalidInputSalesPartyNameLedgers.Add(cellInputVal);
                            (salesSpreadSheet.ActiveSheet.Range[rowNumber, customerNameColumnIndex].AddComment() as ITextBox).Text = "Ledger does not exists in tally.";
                            salesSpreadSheet.ActiveGrid.InvalidateCell(rowNumber, customerNameColumnIndex);
                            isValid = false;
                        }
                    }
                }
                // Each header cell whose upper-cased text is an unknown ledger name is flagged
                // only if its column actually carries an amount in ResultDataTable. One header can
                // be flagged once for each category list it falls in.
                for (int i = 0; i < columnCount; i++)
                {
                    string columnName = salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText.ToUpper();
                    if (invalidSalesLedgers.Contains(columnName))
                    {
                        var isRowValue = false;
                        // A value counts as used if it is non-blank and either does not parse as a
                        // decimal or parses to a non-zero amount. Values "", "0" and "0.00" leave
                        // the column unflagged, while "12.5" or "abc" flag it. The scan stops at
                        // the first such row.
                        foreach (DataRow row in ResultDataTable.Rows)
                        {
                            // Rows are read from ResultDataTable by the upper-cased header text,
                            // not from the spreadsheet cells.
                            if (row[columnName] != null && !string.IsNullOrWhiteSpace(row[columnName].ToString()))
                            {
                                decimal val;
                                if (decimal.TryParse(row[columnName].ToString(), out val))
                                {
                                    decimal defaultVal = 0;
                                    if (defaultVal.Equals(val))
                                    {
                                        continue;
                                    }
                                }
                                isRowValue = true;
                                break;
                            }
                        }
                        if (isRowValue)
                        {
                            // The upper-cased header is recorded, unlike the customer names above,
                            // which keep their original casing.
                            invalidInputSalesLedgers.Add(columnName);
                            (salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].AddComment() as ITextBox).Text = "Ledger does not exists in tally.";
                            salesSpreadSheet.ActiveGrid.InvalidateCell(1, i);
                            isValid = false;
                        }
                    }
                    // Same used-column test as for sales ledgers, applied to unknown expense
                    // ledgers.
                    if (invalidexpenseLedgers.Contains(columnName))
                    {
                        var isRowValue = false;
                        foreach (DataRow row in ResultDataTable.Rows)
                        {
                            if (row[columnName] != null && !string.IsNullOrWhiteSpace(row[columnName].ToString()))
                            {
                                decimal val;
                                if (decimal.TryParse(row[columnName].ToString(), out val))
                                {
                                    decimal defaultVal = 0;
                                    if (defaultVal.Equals(val))
                                    {
                                        continue;
                                    }
                                }
                                isRowValue = true;
                                break;
                            }
                        }
                        if (isRowValue)
                        {
                            invalidInputExpenseLedgers.Add(columnName);
                            (salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].AddComment() as ITextBox).Text = "Ledger does not exists in tally.";
                            salesSpreadSheet.ActiveGrid.InvalidateCell(1, i);
                            isValid = false;
                        }
                    }
                    // Same test again for unknown tax ledgers.
                    if (invalidtaxLedgers.Contains(columnName))
                    {
                        var isRowValue = false;
                        foreach (DataRow row in ResultDataTable.Rows)
                        {
                            if (row[columnName] != null && !string.IsNullOrWhiteSpace(row[columnName].ToString()))
                            {
                                decimal val;
                                if (decimal.TryParse(row[columnName].ToString(), out val))
                                {
                                    decimal defaultVal = 0;
                                    if (defaultVal.Equals(val))
                                    {
                                        continue;
                                    }
                                }
                                isRowValue = true;
                                break;
                            }
                        }
                        if (isRowValue)
                        {
                            invalidInputTaxLedgers.Add(columnName);
                            (salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].AddComment() as ITextBox).Text = "Ledger does not exists in tally.";
                            salesSpreadSheet.ActiveGrid.InvalidateCell(1, i);
                            isValid = false;
                        }
                    }
                    // Same test for unknown rounding-off ledgers. These names come from
                    // inputLedgers as filled by SetInputRoundingOffLedgers.
                    if (invalidRoundingOffLedgers.Contains(columnName.ToUpper()))
                    {
                        var isRowValue = false;
                        foreach (DataRow row in ResultDataTable.Rows)
                        {
                            if (row[columnName] != null && !string.IsNullOrWhiteSpace(row[columnName].ToString()))
                            {
                                decimal val;
                                if (decimal.TryParse(row[columnName].ToString(), out val))
                                {
                                    decimal defaultVal = 0;
                                    if (defaultVal.Equals(val))
                                    {
                                        continue;
                                    }
                                }
                                isRowValue = true;
                                break;
                            }
                        }
                        if (isRowValue)
                        {
                            invalidInputRoundingOffLedgers.Add(columnName);
                            (salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].AddComment() as ITextBox).Text = "Ledger does not exists in tally.";
                            salesSpreadSheet.ActiveGrid.InvalidateCell(1, i);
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
        /// Opens the template workbook, finds each column in its first sheet whose row 1 reads
        /// "Rounding Off" in any case, and takes that column's row 2 value as a ledger name. The
        /// collected list replaces inputLedgers["Rounding Off"].
        /// </summary>
        private void SetInputRoundingOffLedgers()
        {
            try
            {
                List<string> inputRoundingOffLedgers = new List<string>();
                // Disposing the engine at the end of the using block releases the workbook loaded
                // from the template file. The template is only read here, never saved.
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet workSheet = workbook.Worksheets[0];
                    // If the sales grid has no rows, nothing is scanned and an empty list is still
                    // stored, clearing any earlier rounding-off names.
                    if(salesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columnCount = workSheet.UsedRange.Columns.Count();
                        // This scan covers columns 1 through columnCount inclusive.
                        for (int column = 1; column <= columnCount; column++)
                        {
                            if ("Rounding Off".ToUpper().Equals(workSheet.Range[1, column].Value.ToUpper()))
                            {
                                // Row 1 of the template holds the category and row 2 holds the
                                // ledger name. Two "Rounding Off" columns give two entries, in
                                // column order.
                                inputRoundingOffLedgers.Add(workSheet.Range[2, column].Value);
                            }
                        }
                    }

                    inputLedgers["Rounding Off"] = inputRoundingOffLedgers;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting input rounding off ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Builds a dropdown of rounding-off ledger names for every "Rounding Off" column of the
        /// template. It writes the sorted names to a hidden sheet, points each column's data
        /// validation at that list, and saves the template over itself. The ledger names come from
        /// ledgersMap["SalesRoundingOffLedgers"].
        /// </summary>
        private void SetRoundingOffDropdownValues()
        {
            try
            {
                // Without that map entry there are no names to offer, so the template is left
                // untouched and not saved.
                if(!ledgersMap.ContainsKey("SalesRoundingOffLedgers"))
                {
                    return;
                }
                List<int> visibleColumnIndexes = new List<int>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet workSheet = workbook.Worksheets[0];
                    if (salesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columnCount = workSheet.UsedRange.Columns.Count();
                        // Only columns 1 through columnCount - 1 are tested.
                        for (int column = 1; column < columnCount; column++)
                        {
                            if ("Rounding Off".ToUpper().Equals(workSheet.Range[1, column].Value.ToUpper()))
                            {
                                visibleColumnIndexes.Add(column);
                            }
                        }
                    }

                    foreach (int column in visibleColumnIndexes)
                    {
                        // The validation is attached to the single cell in row actualDataStartRow
                        // - 1 of each matching column.
                        IDataValidation tempDataValidation = workSheet.Range[actualDataStartRow - 1, column].DataValidation;
                        // Names are sorted so the dropdown is alphabetical. For example, "Round
                        // Off" and "Less Round" are written as Less Round then Round Off.
                        List<string> roundingOffLedgers = ledgersMap["SalesRoundingOffLedgers"].Select(l => l.Name).ToList();
                        roundingOffLedgers.Sort();
                        var sheetText = "SALES_ROUNDING_OFF_LEDGERS";
                        // The list sheet is created on first use only, so repeated runs reuse one
                        // sheet instead of adding another.
                        var salesRoundingOffLedgersExists = workbook.Worksheets.Where(w => sheetText.Equals(w.Name)).Count();
                        if (salesRoundingOffLedgersExists == 0)
                        {
                            workbook.Worksheets.Create(sheetText);
                        }
                        IWorksheet allroundingOffLedgersSheet = workbook.Worksheets["SALES_ROUNDING_OFF_LEDGERS"];
                        // The sheet is cleared before writing, so ledgers removed from the map do
                        // not linger. It is cleared and refilled for each matching column, with
                        // the same content each time.
                        allroundingOffLedgersSheet.Clear();
                        allroundingOffLedgersSheet.Visibility = WorksheetVisibility.Hidden;
                        if (roundingOffLedgers.Count > 0)
                        {
                            var temp = allroundingOffLedgersSheet.Range;
                            var rowNum = 0;
                            foreach (string ledger in roundingOffLedgers)
                            {
                                // The pre-increment writes names to rows 1..n of column 1,
                                // matching the one-based Range indexing.
                                temp[++rowNum, 1].Value = ledger;
                            }
                            tempDataValidation.AllowType = ExcelDataType.User;
                            // The validation list is the hidden sheet's used range, so it grows or
                            // shrinks with the number of names written above.
                            tempDataValidation.DataRange = allroundingOffLedgersSheet.UsedRange;
                            // With the error box off and a warning style, the cell shows a prompt
                            // but still accepts text that is not in the list.
                            tempDataValidation.ShowErrorBox = false;
                            tempDataValidation.IsPromptBoxVisible = true;
                            tempDataValidation.ShowPromptBox = true;
                            tempDataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }

                    // Overwrites the template file, including the hidden sheet. An empty ledger
                    // list still saves a cleared list sheet, without touching the validation.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting expense dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Works like SetInputRoundingOffLedgers, but for columns headed "Expenses / Income". It
        /// takes each one's row 2 value as a ledger name and replaces inputLedgers["Expenses /
        /// Income"], which ValidationInputLedgers later reads through
        /// PreProcessorLoader.GetInputLedgers.
        /// </summary>
        private void SetInputExpenseLedgers()
        {
            try
            {
                var inputExpenseLedgers = new List<String>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet workSheet = workbook.Worksheets[0];
                    if (salesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columnCount = workSheet.UsedRange.Columns.Count();
                        // Here only columns 1 through columnCount - 1 are tested, unlike the
                        // inclusive bound in SetInputRoundingOffLedgers.
                        for (int column = 1; column < columnCount; column++)
                        {
                            if ("Expenses / Income".ToUpper().Equals(workSheet.Range[1, column].Value.ToUpper()))
                            {
                                inputExpenseLedgers.Add(workSheet.Range[2, column].Value);
                            }
                        }
                    }
                    // An empty list is stored when the grid has no rows or no header matches.
                    inputLedgers["Expenses / Income"] = inputExpenseLedgers;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting input expense ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
