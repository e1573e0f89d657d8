/*
 * Checks a credit-notes spreadsheet grid before it is processed. ValidateInputDataAndSetError
 * finds the required header columns by exact name and checks each data row's dates, customer,
 * nature of return, voucher type, status and total. It then calls ValidationInputLedgers to
 * compare the sheet's ledger names with the known lists in ledgersMap. A problem is reported by
 * attaching a comment to the offending cell and repainting it, while the caller gets false and one
 * shared error message. RoundingCellValue and HasValidDecimal round amounts with more than two
 * decimal places in place while totals are summed, and the two Set methods read ledger names from
 * the CSV template into the inputLedgers map.
 */
using System;
using System.Collections.Generic;
using BusinessEntity;
using Utility;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.XlsIO;
using PreProcessorLoader.Interface;

namespace JaldeTix
{
    public partial class CreditNotesForm : Form
    {
        #region Common Variables


        #endregion

        #region Validation

        //Method used for validating input lenders.
        private bool ValidationInputLedgers()
        {
            // Returns false and marks cells when a ledger named in the sheet is missing from the
            // matching list in ledgersMap. It reads customerNameColumnIndex, so it must run after
            // ValidateInputDataAndSetError has scanned the header row. It also needs
            // ResultDataTable to have a column for each header it checks. Any exception is logged
            // and rethrown.
            try
            {
                // Each group is looked up by exact key. First() throws if a key is absent, and the
                // Rounding Off group uses the dictionary indexer, which throws as well. All names
                // are upper-cased so the comparisons below ignore case.
                var allBaseInputLedgers = PreProcessorLoader.GetInputLedgers();
                List<string> allInputLedgers = allBaseInputLedgers.Where(l => "Sales".Equals(l.Key)).First().Value.Select(l => l.ToUpper()).ToList();
                List<string> allInputSalesPartyNameLedgers = allBaseInputLedgers.Where(l => "SalesPartyNameLedgers".Equals(l.Key)).First().Value.Select(l => l.ToUpper()).ToList();
                List<string> allInputTaxLedgers = allBaseInputLedgers.Where(l => "Duties and Taxes".Equals(l.Key)).First().Value.Select(l => l.ToUpper()).ToList();
                List<string> allInputExpenseLedgers = allBaseInputLedgers.Where(l => "Expenses / Income".Equals(l.Key)).First().Value.Select(l => l.ToUpper()).ToList();
                List<string> allInputRoundingOffLedgers = allBaseInputLedgers["Rounding Off"].Select(l => l.ToUpper()).ToList();

                // Known names come from ledgersMap and are upper-cased to match. Sales input
                // ledgers are checked against the union of the tax and sales/expense lists, so a
                // sales column named after a tax ledger still counts as found.
                List<string> allTaxLedgers = ledgersMap["TaxLedger"].Select(l => l.Name.ToUpper()).ToList();
                List<string> allLedgers = allTaxLedgers.Union(ledgersMap["SalesAndExpenseLedger"].Select(l => l.Name.ToUpper())).ToList();
                var allExpenseLedgers = ledgersMap["ExpenseLedgers"].Select(l => l.Name.ToUpper()).ToList();
                var allRoundingOffLedgers = ledgersMap["SalesRoundingOffLedgers"].Select(l => l.Name.ToUpper()).ToList();
                var allSalesPartyNameLedgers = ledgersMap["SalesPartyNameLedgers"].Select(l => l.Name.ToUpper()).ToList();

                // Except yields the input names missing from the matching known list, without
                // duplicates. For example, inputs {SALES A, SALES B} against known {SALES A} leave
                // {SALES B}.
                var inputLdegersNotFoundInTally = allInputLedgers.Except(allLedgers).ToList();
                var inputSalesPartyNameLdegersNotFoundInTally = allInputSalesPartyNameLedgers.Except(allSalesPartyNameLedgers).ToList();
                var inputTaxLdegersNotFoundInTally = allInputTaxLedgers.Except(allTaxLedgers).ToList();
                var allInputExpenseLedgersNotFoundInTally = allInputExpenseLedgers.Except(allExpenseLedgers).ToList();
                var allInputRoundingOffLedgersNotFoundInTally = allInputRoundingOffLedgers.Except(allRoundingOffLedgers).ToList();


                // This stays true unless a check below fails. Checks keep running after a failure,
                // so every bad cell is marked in one pass.
                bool validInput = true;

                // The row bound comes from the grid, and the column width comes from the used
                // cells of header row 1.
                var totalRowsCount = creditNotesSpreadSheet.ActiveGrid.RowCount;
                var totalColumnCount = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                // Data rows are scanned until the first row whose cells, from column 1 to the last
                // header column, are all blank. Any rows after that are ignored.
                for (int row = actualDataStartRow; row <= totalRowsCount; row++)
                {
                    if (creditNotesSpreadSheet.ActiveSheet.Range[row, 1, row, totalColumnCount].IsBlank)
                    {
                        break;
                    }

                    // A blank customer name is skipped here, because ValidateInputDataAndSetError
                    // flags blanks on its own. The original text, not the upper-cased one, is
                    // recorded in invalidInputSalesPartyNameLedgers.
                    var customerNameCellValue = creditNotesSpreadSheet.ActiveSheet.Range[row, customerNameColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(customerNameCellValue) && inputSalesPartyNameLdegersNotFoundInTally.Contains(customerNameCellValue.ToUpper()))
                    {
                        invalidInputSalesPartyNameLedgers.Add(customerNameCellValue);
                        creditNotesSpreadSheet.ActiveSheet.Range[row, customerNameColumnIndex].AddComment().Text = "Kindly select valid customer name.";
                        // InvalidateCell makes the grid repaint the cell so the new comment
                        // becomes visible.
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(row, customerNameColumnIndex);
                        validInput = false;
                    }
                }



                // Header cells are read through zero-based Columns[column]. Each header is
                // upper-cased to match the upper-cased missing lists. One header can be tested
                // against all four lists, so it may receive more than one comment.
                for (int column = 0; column < totalColumnCount; column++)
                {
                    string currentColumnName = creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText.ToUpper();

                    // A missing ledger column is flagged only when it carries an amount. The scan
                    // sets isEmpty to true on the first value that is neither blank nor parses as
                    // zero. Blanks, DBNull (whose text is empty), and values such as 0 or 0.00 are
                    // skipped. For column values "", "0" and "0.00" nothing is flagged, but a
                    // single "15" flags the header.
                    if (inputLdegersNotFoundInTally.Contains(currentColumnName))
                    {
                        bool isEmpty = false;
                        foreach (System.Data.DataRow row in ResultDataTable.Rows)
                        {
                            // The column is looked up by the upper-cased header name. The DataRow
                            // indexer throws if ResultDataTable has no column of that name, and
                            // the catch below logs and rethrows it.
                            var value = row[currentColumnName];
                            if (value != null && !string.IsNullOrWhiteSpace(value.ToString()))
                            {
                                if (decimal.TryParse(value.ToString(), out decimal v) && Decimal.Zero.Equals(v))
                                {
                                    continue;
                                }
                                isEmpty = true;
                                break;
                            }
                        }
                        if (isEmpty)
                        {
                            // The header name is recorded upper-cased, unlike customer names, and
                            // the comment goes on the header cell in row 1.
                            invalidInputSalesLedgers.Add(currentColumnName);
                            creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[column].AddComment().Text = "Ledger does not exists in tally.";
                            creditNotesSpreadSheet.ActiveGrid.InvalidateCell(1, column);
                            validInput = false;
                        }
                    }

                    // This uses the same amount test as above, for expense ledgers missing from
                    // the ExpenseLedgers list.
                    if (allInputExpenseLedgersNotFoundInTally.Contains(currentColumnName))
                    {
                        bool isEmpty = false;
                        foreach (System.Data.DataRow row in ResultDataTable.Rows)
                        {
                            var value = row[currentColumnName];
                            if (value != null && !string.IsNullOrWhiteSpace(value.ToString()))
                            {
                                if (decimal.TryParse(value.ToString(), out decimal v) && Decimal.Zero.Equals(v))
                                {
                                    continue;
                                }
                                isEmpty = true;
                                break;
                            }
                        }
                        if (isEmpty)
                        {
                            invalidInputExpenseLedgers.Add(currentColumnName);
                            creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[column].AddComment().Text = "Ledger does not exists in tally.";
                            creditNotesSpreadSheet.ActiveGrid.InvalidateCell(1, column);
                            validInput = false;
                        }
                    }

                    // This uses the same amount test for tax ledgers, which are checked against
                    // TaxLedger alone.
                    if (inputTaxLdegersNotFoundInTally.Contains(currentColumnName))
                    {
                        bool isEmpty = false;
                        foreach (System.Data.DataRow row in ResultDataTable.Rows)
                        {
                            var value = row[currentColumnName];
                            if (value != null && !string.IsNullOrWhiteSpace(value.ToString()))
                            {
                                if (decimal.TryParse(value.ToString(), out decimal v) && Decimal.Zero.Equals(v))
                                {
                                    continue;
                                }
                                isEmpty = true;
                                break;
                            }
                        }
                        if (isEmpty)
                        {
                            invalidInputTaxLedgers.Add(currentColumnName);
                            creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[column].AddComment().Text = "Ledger does not exists in tally.";
                            creditNotesSpreadSheet.ActiveGrid.InvalidateCell(1, column);
                            validInput = false;
                        }
                    }

                    // This uses the same amount test for rounding-off ledgers, checked against
                    // SalesRoundingOffLedgers. The extra ToUpper leaves the already upper-cased
                    // header unchanged.
                    if (allInputRoundingOffLedgersNotFoundInTally.Contains(currentColumnName.ToUpper()))
                    {
                        bool isEmpty = false;
                        foreach (System.Data.DataRow row in ResultDataTable.Rows)
                        {
                            var value = row[currentColumnName];
                            if (value != null && !string.IsNullOrWhiteSpace(value.ToString()))
                            {
                                if (decimal.TryParse(value.ToString(), out decimal v) && Decimal.Zero.Equals(v))
                                {
                                    continue;
                                }
                                isEmpty = true;
                                break;
                            }
                        }
                        if (isEmpty)
                        {
                            invalidInputRoundingOffLedgers.Add(currentColumnName);
                            creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[column].AddComment().Text = "Ledger does not exists in tally.";
                            creditNotesSpreadSheet.ActiveGrid.InvalidateCell(1, column);
                            validInput = false;
                        }
                    }
                }

                // True only when no customer name and no ledger column was flagged above.
                return validInput;
            }
            catch (Exception ex)
            {
                // The exception is logged with full detail and rethrown, so the caller still
                // receives the original exception.
                _logger.Error("Exception while validating input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Opens the workbook at CsvTemplateFilePath with XlsIO and scans header row 1 for cells
        /// equal to Rounding Off, ignoring case. The row 2 value below each match is taken as a
        /// ledger name. The Rounding Off key of inputLedgers is always replaced, so it holds an
        /// empty list when the grid has no rows or no header matches. Exceptions are logged and
        /// rethrown.
        /// </summary>
        private void SetInputRoundingOffLedgers()
        {
            try
            {
                List<string> inputLedgersList = new List<string>();
                // The using block disposes the ExcelEngine, and with it the opened workbook, after
                // the list is stored.
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);

                    IWorksheet destinationSheet = application.Workbooks[0].Worksheets[0];

                    if (this.creditNotesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        // XlsIO ranges are 1-based, so i runs from 1 to the used column count
                        // inclusive. With 4 used columns, headers 1 to 4 are compared.
                        for (int column = destinationSheet.UsedRange.Columns.Count(), i = 1; i <= column; i++)
                        {
                            if ("Rounding Off".ToUpper().Equals(destinationSheet.Range[1, i].Value.ToUpper()))
                            {
                                // Only row 2 is read, so each matching header contributes exactly
                                // one ledger name.
                                inputLedgersList.Add(destinationSheet.Range[2, i].Value);
                            }
                        }
                    }
                    inputLedgers["Rounding Off"] = inputLedgersList;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting input rounding off ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        //Method which used to highlight the cell which has invalid data and set  error
        private bool ValidateInputDataAndSetError(out string errorMessage)
        {
            // Resets the column indexes and finds them again in header row 1. It stops with a
            // specific message at the first required column that is missing. It then checks each
            // data row and finally the ledger names. Row failures don't stop the scan: each bad
            // cell gets its own comment, while errorMessage carries one shared text and the result
            // is false.
            try
            {
                bool validInputData = true;
                errorMessage = string.Empty;

                // The indexes are reset to -1, the not-found marker tested below, so an index
                // found on an earlier call cannot carry over when headers have moved.
                customerNameColumnIndex = -1;
                customerGstInColumnIndex = -1;
                placeOfSupplyColumnIndex = -1;
                statusColumnIndex = -1;
                statusCommentsColumnIndex = -1;
                totalColumnIndex = -1;
                narrationColumnIndex = -1;
                roundOffColumnIndex = -1;
                invoiceDateColumnIndex = -1;
                invoiceNumberColumnIndex = -1;
                creditNoteChildVoucherTypeColumnIndex = -1;
                natureOfReturnColumnIndex = -1;
                cnDateColumnIndex = -1;
                cnNumberColumnIndex = -1;

                // The sheet is rejected before any header is read when the grid has fewer rows
                // than actualDataStartRow - 1. For example, with data starting at row 3, a grid of
                // 1 row fails.
                if (this.creditNotesSpreadSheet.ActiveGrid.RowCount < this.actualDataStartRow - 1)
                {
                    errorMessage = "Sales sheet is invalid and has does not have column values.";
                    return false;
                }

                var totalColumnCount = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                
                // Columns[i] is zero-based while Range[row, col] is 1-based, so each index is
                // stored as i + 1. Header names must match exactly, case included, and if a name
                // appears twice the later column wins.
                for (int i = 0; i < totalColumnCount; i++)
                {
                    if ("Customer_Name".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        customerNameColumnIndex = (i + 1);
                    }
                    // Customer_GSTIN is located, but it is not among the required columns checked
                    // below.
                    if ("Customer_GSTIN".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        customerGstInColumnIndex = (i + 1);
                    }
                    if ("Place_of_Supply".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        placeOfSupplyColumnIndex = (i + 1);
                    }
                    if ("Status".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        statusColumnIndex = (i + 1);
                    }
                    if ("StatusComments".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        statusCommentsColumnIndex = (i + 1);
                    }
                    if ("Narration".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        narrationColumnIndex = (i + 1);
                    }
                    if ("Invoice_Date".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        invoiceDateColumnIndex = (i + 1);
                    }
                    if ("Invoice_Number".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        invoiceNumberColumnIndex = (i + 1);
                    }
                    // roundOffColumnIndex is set to i, which as a 1-based index is the column just
                    // left of Total. For example, Total at i = 7 gives totalColumnIndex 8 and
                    // roundOffColumnIndex 7.
                    if ("Total".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        roundOffColumnIndex = i;
                        totalColumnIndex = (i + 1);
                    }
                    // The else-if chain only skips tests that could not match anyway, since one
                    // header text equals at most one of these names.
                    if ("Voucher_Type".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        creditNoteChildVoucherTypeColumnIndex = (i + 1);
                    }
                    else if ("Nature_of_Return".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        natureOfReturnColumnIndex = (i + 1);
                    }
                    else if ("CN_Date".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        cnDateColumnIndex = (i + 1);
                    }
                    else if ("CN_Number".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        cnNumberColumnIndex = (i + 1);
                    }

                }

                // Required columns are checked in a fixed order, and only the first missing one is
                // named in errorMessage.
                if (customerNameColumnIndex == -1)
                {
                    errorMessage = "Customer_Name column does not exists.";
                    return false;
                }
                if (placeOfSupplyColumnIndex == -1)
                {
                    errorMessage = "Place_of_Supply column does not exists.";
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
                if (creditNoteChildVoucherTypeColumnIndex == -1)
                {
                    errorMessage = "Voucher_Type column does not exists.";
                    return false;
                }
                if (cnNumberColumnIndex == -1)
                {
                    errorMessage = "CN_Number column does not exists";
                    return false;
                }
                if (cnDateColumnIndex == -1)
                {
                    errorMessage = "CN_Date column does not exists.";
                    return false;
                }
                if (natureOfReturnColumnIndex == -1)
                {
                    errorMessage = "Nature_of_Return column does not exists.";
                    return false;
                }
                // Rows run from actualDataStartRow through RowCount inclusive and stop at the
                // first fully blank row, the same rule ValidationInputLedgers uses.
                int totalRowsCount = this.creditNotesSpreadSheet.ActiveGrid.RowCount;
                for (int row = actualDataStartRow; row < totalRowsCount + 1; row++)
                {
                    if (creditNotesSpreadSheet.ActiveSheet.Range[row, 1, row, totalColumnCount].IsBlank)
                    {
                        break;
                    }
                    // The invoice date is only tested for being blank; this method does not parse
                    // its format.
                    var invoiceDateCellValue = creditNotesSpreadSheet.ActiveSheet.Range[row, invoiceDateColumnIndex].DisplayText;
                    if (string.IsNullOrWhiteSpace(invoiceDateCellValue))
                    {
                        creditNotesSpreadSheet.ActiveSheet.Range[row, invoiceDateColumnIndex].AddComment().Text = "Invoice Date is not at per DD-MMM-YY format.";
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(row, invoiceDateColumnIndex);
                        // Every row failure sets this same text; the detail for each problem lives
                        // in the cell comment.
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        validInputData = false;
                    }

                    var cnDateCellValue = creditNotesSpreadSheet.ActiveSheet.Range[row, cnDateColumnIndex].DisplayText;
                    if (string.IsNullOrWhiteSpace(cnDateCellValue))
                    {
                        creditNotesSpreadSheet.ActiveSheet.Range[row, cnDateColumnIndex].AddComment().Text = "Kindly provide valid CN Date.";
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(row, cnDateColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        validInputData = false;
                    }

                    var customerNameCellValue = creditNotesSpreadSheet.ActiveSheet.Range[row, customerNameColumnIndex].DisplayText;
                    if (string.IsNullOrWhiteSpace(customerNameCellValue))
                    {
                        creditNotesSpreadSheet.ActiveSheet.Range[row, customerNameColumnIndex].AddComment().Text = "Kindly select valid customer name.";
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(row, customerNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        validInputData = false;
                    }

                    var natureOfReturnCellValue = creditNotesSpreadSheet.ActiveSheet.Range[row, natureOfReturnColumnIndex].DisplayText;
                    if (string.IsNullOrWhiteSpace(natureOfReturnCellValue))
                    {
                        creditNotesSpreadSheet.ActiveSheet.Range[row, natureOfReturnColumnIndex].AddComment().Text = "Kindly select valid Nature Of Return.";
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(row, natureOfReturnColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        validInputData = false;
                    }

                    // A blank voucher type gets one comment, and a non-blank one must be in
                    // creditNotesChildVoucherTypes. The two checks can never both fire for the
                    // same row.
                    var creditNoteChildVoucherType = creditNotesSpreadSheet.ActiveSheet.Range[row, creditNoteChildVoucherTypeColumnIndex].DisplayText;
                    if (string.IsNullOrWhiteSpace(creditNoteChildVoucherType))
                    {
                        creditNotesSpreadSheet.ActiveSheet.Range[row, creditNoteChildVoucherTypeColumnIndex].AddComment().Text = "Kindly provide valid voucher type.";
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(row, creditNoteChildVoucherTypeColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        validInputData = false;
                    }

                    if (!string.IsNullOrWhiteSpace(creditNoteChildVoucherType) && !creditNotesChildVoucherTypes.Contains(creditNoteChildVoucherType))
                    {
                        creditNotesSpreadSheet.ActiveSheet.Range[row, creditNoteChildVoucherTypeColumnIndex].AddComment().Text = "Voucher Type does not exists in tally.";
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(row, creditNoteChildVoucherTypeColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        validInputData = false;
                    }

                    // Status may be blank or exactly NotStarted, compared case-sensitively. For
                    // example, notstarted is flagged.
                    var statusCellText = creditNotesSpreadSheet.ActiveSheet.Range[row, statusColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(statusCellText) && !"NotStarted".Equals(statusCellText))
                    {
                        creditNotesSpreadSheet.ActiveSheet.Range[row, statusColumnIndex].AddComment().Text = "Status value is incorrect. It should be NotStarted or blank.";
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(row, statusColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        validInputData = false;
                    }

                    var totalCellText = creditNotesSpreadSheet.ActiveSheet.Range[row, totalColumnIndex].DisplayText;
                    // rowTotal stays 0 when the cell is blank or not a decimal. The sum comparison
                    // below then also flags the row unless its amounts add up to 0.
                    decimal rowTotal = default;
                    if (string.IsNullOrWhiteSpace(totalCellText))
                    {
                        creditNotesSpreadSheet.ActiveSheet.Range[row, totalColumnIndex].AddComment().Text = "Total value can not be blank.";
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(row, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        validInputData = false;
                    }
                    else if (!decimal.TryParse(totalCellText, out rowTotal))
                    {
                        creditNotesSpreadSheet.ActiveSheet.Range[row, totalColumnIndex].AddComment().Text = "Total value is not a valid decimal.";
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(row, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        validInputData = false;
                    }

                    decimal totalCreditAmount = default;
                    // Amounts are summed from the Narration column up to the column before Total,
                    // using 1-based indexes, and a cell that doesn't parse adds 0. Each call may
                    // also round and rewrite its cell. For example, with Narration at 5 and Total
                    // at 9, columns 5 to 8 are summed. With cells of 100 and 18.005 plus a text
                    // narration, 18.005 is rewritten as 18.01 and the sum is 118.01.
                    for (int columnIndex = narrationColumnIndex; columnIndex < totalColumnIndex; columnIndex++)
                    {
                        decimal debitAmount = RoundingCellValue(row, columnIndex);
                        totalCreditAmount += debitAmount;
                    }

                    // The decimals are compared exactly, with no tolerance. For example, a Total
                    // of 118.00 against a sum of 118.01 is flagged, and the comment shows the
                    // computed sum.
                    if ((rowTotal - totalCreditAmount) != 0)
                    {
                        creditNotesSpreadSheet.ActiveSheet.Range[row, totalColumnIndex].AddComment().Text = string.Format("Total value is not matching. Total credit amount is: {0}", totalCreditAmount.ToString());
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(row, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        validInputData = false;
                    }

                }

                // Input Ledgers Validations
                if (!ValidationInputLedgers())
                {
                    // The ledger check runs even when row checks have already failed, so all
                    // problems are marked together. It must come after the header scan because it
                    // reads customerNameColumnIndex.
                    errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                    validInputData = false;
                }

                return validInputData;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while marking error for invalid input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns the cell's amount for summing. When the text has more than two digits after the
        /// point, the amount is rounded half away from zero to two places and written back into the
        /// cell. Value is checked first, then DisplayText, which is rounded and written back too if
        /// still longer. A cell whose texts don't parse yields 0, since TryParse sets its out value
        /// to 0 on failure. For example, 12.345 becomes 12.35, and 12.5 is left as is.
        /// </summary>
        private decimal RoundingCellValue(int rowIndex, int columnIndex)
        {
            try
            {
                decimal debitAmount = default;

                String cellExceptRoundOffValue = this.creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value;
                // A false result from HasValidDecimal means more than two characters follow the
                // point, so only such values are rewritten. For example, a Value of 2.675 becomes
                // 2.68.
                if (decimal.TryParse(cellExceptRoundOffValue, out debitAmount) && !HasValidDecimal(cellExceptRoundOffValue))
                {
                    debitAmount = Math.Round(debitAmount, 2, MidpointRounding.AwayFromZero);
                    this.creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = debitAmount.ToString();
                    this.creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                }
                var amount = this.creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                // This reads DisplayText after any rewrite above, so it normally sees the already
                // rounded value. If DisplayText does not parse, the value from Value is returned.
                if (!decimal.TryParse(amount, out _))
                {
                    return debitAmount;
                }
                // This parse replaces debitAmount, so the returned amount follows the displayed
                // text whenever that text parses.
                if (decimal.TryParse(amount, out debitAmount) && !HasValidDecimal(amount))
                {
                    debitAmount = Math.Round(debitAmount, 2, MidpointRounding.AwayFromZero);
                    this.creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = debitAmount.ToString();
                    this.creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                }

                return debitAmount;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while rounding cell vlaue. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns true when the text is blank, has no point, or has at most two characters after
        /// its first point. It counts characters, not digits. For 12.345 the length is 6 and the
        /// point is at index 2, so 6 - 2 - 1 = 3 and the result is false. For 7.50, 4 - 1 - 1 = 2,
        /// so the result is true.
        /// </summary>
        private bool HasValidDecimal(string s)
        {
            try
            {

                if (string.IsNullOrWhiteSpace(s) || s.IndexOf(".") == -1)
                {
                    return true;
                }
                // The count runs from the first point to the end of the string, so any text after
                // the point is counted.
                var r = s.Length - s.IndexOf(".") - 1;
                return r <= 2;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while checking is Decimal has valid decimal points. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads the template the same way as SetInputRoundingOffLedgers, but for headers equal to
        /// Expenses / Income, ignoring case. The names are stored under that key of inputLedgers,
        /// which is replaced even with an empty list. Exceptions are logged and rethrown.
        /// </summary>
        private void SetInputExpenseLedgers()
        {
            try
            {
                List<string> inputLedgersList = new List<string>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);

                    IWorksheet destinationSheet = application.Workbooks[0].Worksheets[0];

                    if (this.creditNotesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        // Here i stops before the used column count. With 4 used columns, headers
                        // 1 to 3 are compared.
                        for (int column = destinationSheet.UsedRange.Columns.Count(), i = 1; i < column; i++)
                        {
                            if ("Expenses / Income".ToUpper().Equals(destinationSheet.Range[1, i].Value.ToUpper()))
                            {
                                // Each matching header contributes the single name found in row 2
                                // beneath it.
                                inputLedgersList.Add(destinationSheet.Range[2, i].Value);
                            }
                        }
                    }
                    inputLedgers["Expenses / Income"] = inputLedgersList;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting input expense ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion
    }
}
