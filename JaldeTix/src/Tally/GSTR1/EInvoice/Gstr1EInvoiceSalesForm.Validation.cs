/*
 * Checks the sales sheet shown in salesSpreadSheet, and prepares the CSV template at
 * CsvTemplateFilePath. ValidateInputDataAndSetError finds the required header columns by exact
 * header text and stores their 1-based positions in form fields. It then checks each data row's
 * required cells, numbers and totals, and finally calls ValidationInputLedgers, which reads those
 * same column fields. Each problem cell gets a cell comment and is redrawn with InvalidateCell, so
 * every fault shows in place, and the methods return one pass/fail result. The other three methods
 * open the template with XlsIO: two copy the value under a named header into inputLedgers, and one
 * writes a hidden list of rounding-off ledgers for a dropdown and saves the template.
 */
using BusinessEntity;
using log4net;
using Newtonsoft.Json;
using PreProcessorLoader.Interface;
using Syncfusion.Data;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid.Events;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Syncfusion.Windows.Forms.CellGrid;

namespace JaldeTix.Tally.GSTR1.EInvoice
{
    public partial class Gstr1EInvoiceSalesForm : Form
    {
        /// <summary>
        /// Returns false straight away, with a message naming the problem, when the sheet is too
        /// short or a required header is missing. Otherwise it checks every data row and the
        /// ledgers, and returns false with one shared message if any cell failed. It keeps going
        /// after a failure so that every bad cell is marked in a single run.
        /// </summary>
        private bool ValidateInputDataAndSetError(out string errorMessage)
        {
            try
            {
                bool validationResult = true;
                errorMessage = string.Empty;

                // -1 means "header not found". Resetting here keeps positions from an earlier run
                // from passing the missing-column checks below.
                this.placeOfSupplyColumnIndex = -1;
                this.cessColumnIndex = -1;
                this.customerNameColumnIndex = -1;
                this.statusColumnIndex = -1;
                this.statusCommentsColumnIndex = -1;
                this.totalColumnIndex = -1;
                this.narrationColumnIndex = -1;
                this.roundOffColumnIndex = -1;
                this.invoiceDateColumnIndex = -1;
                this.invoiceNumberColumnIndex = -1;
                this.salesChildVoucherTypeColumnIndex = -1;

                // Rejects a sheet whose used rows stop before the row just above the data. For
                // example, if actualDataStartRow were 3, a sheet with only one used row would fail
                // here.
                if (this.salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() < this.actualDataStartRow - 1)
                {
                    errorMessage = "Sales sheet is invalid and has does not have column values.";
                    return false;
                }

                // The column count is taken from the first row of the used range, and both loops
                // below use it as the width of the sheet.
                var columnCount = this.salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                // Columns[j] counts from zero, but Range[row, column] counts from one, so each
                // match is stored as j + 1. For example, a header found at Columns[4] becomes
                // index 5. Matching is exact and case-sensitive, and if a header appears twice,
                // the later column wins.
                for (int j = 0; j < columnCount; j++)
                {
                    if ("Customer_Name".Equals(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        this.customerNameColumnIndex = j + 1;
                    }
                    else if ("Status".Equals(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        this.statusColumnIndex = j + 1;
                    }
                    else if ("StatusComments".Equals(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        this.statusCommentsColumnIndex = j + 1;
                    }
                    else if ("Narration".Equals(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        this.narrationColumnIndex = j + 1;
                    }
                    else if ("Invoice_Date".Equals(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        this.invoiceDateColumnIndex = j + 1;
                    }
                    else if ("Invoice_Number".Equals(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        this.invoiceNumberColumnIndex = j + 1;
                    }
                    else if ("Place_of_Supply".Equals(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        this.placeOfSupplyColumnIndex = j + 1;
                    }
                    else if ("Cess".Equals(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        this.cessColumnIndex = j + 1;
                    }
                    else if ("Total".Equals(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        // The round-off column is taken to be the column directly left of Total.
                        // For example, Total at Columns[9] gives totalColumnIndex 10 and
                        // roundOffColumnIndex 9.
                        this.roundOffColumnIndex = j;
                        this.totalColumnIndex = j + 1;
                    }
                    else if ("Voucher_Type".Equals(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText))
                    {
                        this.salesChildVoucherTypeColumnIndex = j + 1;
                    }
                }

                // The checks run in a fixed order, so only the first missing header is reported.
                if (this.customerNameColumnIndex == -1)
                {
                    errorMessage = "Customer_Name column does not exists.";
                    return false;
                }

                if (this.cessColumnIndex == -1)
                {
                    errorMessage = "Cess column does not exists.";
                    return false;
                }

                if (this.statusColumnIndex == -1)
                {
                    errorMessage = "Status column does not exists.";
                    return false;
                }

                if (this.statusCommentsColumnIndex == -1)
                {
                    errorMessage = "StatusComments column does not exists.";
                    return false;
                }

                if (this.totalColumnIndex == -1)
                {
                    errorMessage = "Total column does not exists.";
                    return false;
                }

                if (this.narrationColumnIndex == -1)
                {
                    errorMessage = "Narration column does not exists.";
                    return false;
                }

                if (this.roundOffColumnIndex == -1)
                {
                    errorMessage = "RoundOff column does not exists.";
                    return false;
                }

                if (this.invoiceDateColumnIndex == -1)
                {
                    errorMessage = "Invoice_Date column does not exists.";
                    return false;
                }

                if (this.invoiceNumberColumnIndex == -1)
                {
                    errorMessage = "Invoice_Number column does not exists";
                    return false;
                }

                if (this.placeOfSupplyColumnIndex == -1)
                {
                    errorMessage = "Place_of_Supply column does not exists.";
                    return false;
                }

                if (this.salesChildVoucherTypeColumnIndex == -1)
                {
                    errorMessage = "Voucher_Type column does not exists.";
                    return false;
                }

                int totalRows = this.salesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();

                // Rows are read from actualDataStartRow to the last used row inclusive. The loop
                // stops at the first row that is blank across all header columns, so rows after
                // such a gap are not checked.
                for (int i = this.actualDataStartRow; i < totalRows + 1; i++)
                {
                    if (this.salesSpreadSheet.ActiveSheet.Range[i, 1, i, columnCount].IsBlank)
                    {
                        break;
                    }

                    // Only emptiness is tested here; the text is not parsed as a date.
                    if (string.IsNullOrWhiteSpace(this.salesSpreadSheet.ActiveSheet.Range[i, this.invoiceDateColumnIndex].DisplayText))
                    {
                        this.salesSpreadSheet.ActiveSheet.Range[i, this.invoiceDateColumnIndex].AddComment().Text = "Invoice Date is not at per DD-MMM-YY format.";
                        this.salesSpreadSheet.ActiveGrid.InvalidateCell(i, this.invoiceDateColumnIndex);
                        // Every row-level failure sets this same general message and clears
                        // validationResult, but the loop carries on so that later cells are still
                        // marked.
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        validationResult = false;
                    }

                    if (string.IsNullOrWhiteSpace(this.salesSpreadSheet.ActiveSheet.Range[i, this.invoiceNumberColumnIndex].DisplayText))
                    {
                        this.salesSpreadSheet.ActiveSheet.Range[i, this.invoiceNumberColumnIndex].AddComment().Text = "Kindly provide valid Invoice Number.";
                        this.salesSpreadSheet.ActiveGrid.InvalidateCell(i, this.invoiceNumberColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        validationResult = false;
                    }

                    if (string.IsNullOrWhiteSpace(this.salesSpreadSheet.ActiveSheet.Range[i, this.customerNameColumnIndex].DisplayText))
                    {
                        this.salesSpreadSheet.ActiveSheet.Range[i, this.customerNameColumnIndex].AddComment().Text = "Kindly select valid customer name.";
                        this.salesSpreadSheet.ActiveGrid.InvalidateCell(i, this.customerNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        validationResult = false;
                    }

                    if (string.IsNullOrWhiteSpace(this.salesSpreadSheet.ActiveSheet.Range[i, this.salesChildVoucherTypeColumnIndex].DisplayText))
                    {
                        this.salesSpreadSheet.ActiveSheet.Range[i, this.salesChildVoucherTypeColumnIndex].AddComment().Text = "Kindly provide valid voucher type.";
                        this.salesSpreadSheet.ActiveGrid.InvalidateCell(i, this.salesChildVoucherTypeColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        validationResult = false;
                    }

                    // A blank voucher type was already flagged above, so only non-blank values are
                    // looked up in salesChildVoucherTypes.
                    string childVoucherTypeValue = this.salesSpreadSheet.ActiveSheet.Range[i, this.salesChildVoucherTypeColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(childVoucherTypeValue))
                    {
                        if (!this.salesChildVoucherTypes.Contains(childVoucherTypeValue))
                        {
                            this.salesSpreadSheet.ActiveSheet.Range[i, this.salesChildVoucherTypeColumnIndex].AddComment().Text = "Voucher Type does not exists in tally.";
                            this.salesSpreadSheet.ActiveGrid.InvalidateCell(i, this.salesChildVoucherTypeColumnIndex);
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            validationResult = false;
                        }
                    }

                    // Status may be blank or exactly "NotStarted". Any other text, including a
                    // different letter case, is flagged.
                    string statusValue = this.salesSpreadSheet.ActiveSheet.Range[i, this.statusColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(statusValue))
                    {
                        if (!"NotStarted".Equals(statusValue))
                        {
                            this.salesSpreadSheet.ActiveSheet.Range[i, this.statusColumnIndex].AddComment().Text = "Status value is incorrect. It should be NotStarted or blank.";
                            this.salesSpreadSheet.ActiveGrid.InvalidateCell(i, this.statusColumnIndex);
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            validationResult = false;
                        }
                    }

                    string TotalValue = this.salesSpreadSheet.ActiveSheet.Range[i, this.totalColumnIndex].DisplayText;
                    // total stays 0 when the cell is blank, and decimal.TryParse also leaves it 0
                    // when parsing fails. The mismatch check further down therefore also flags
                    // such rows unless the amounts add up to 0.
                    decimal total = 0;

                    if (string.IsNullOrWhiteSpace(TotalValue))
                    {
                        this.salesSpreadSheet.ActiveSheet.Range[i, this.totalColumnIndex].AddComment().Text = "Total value can not be blank.";
                        this.salesSpreadSheet.ActiveGrid.InvalidateCell(i, this.totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        validationResult = false;
                    }
                    else if (!decimal.TryParse(TotalValue, out total))
                    {
                        this.salesSpreadSheet.ActiveSheet.Range[i, this.totalColumnIndex].AddComment().Text = "Total value is not a valid decimal.";
                        this.salesSpreadSheet.ActiveGrid.InvalidateCell(i, this.totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        validationResult = false;
                    }

                    // Every column strictly between Narration and Total is added up through
                    // RoundingCellValue, and that includes the round-off column just left of
                    // Total. For example, with Narration at 5 and Total at 10, columns 6 to 9 are
                    // summed.
                    decimal finalSumOfTotal = 0;

                    for (int j = this.narrationColumnIndex + 1; j < this.totalColumnIndex; j++)
                    {
                        var cellValue = RoundingCellValue(i, j);
                        finalSumOfTotal += cellValue;

                        // Each amount cell is parsed from its displayed text on its own. A blank
                        // is allowed, but any other text that is not a decimal is marked.
                        string debitCellValue = salesSpreadSheet.ActiveSheet.Range[i, j].DisplayText;
                        decimal value;
                        if (!string.IsNullOrWhiteSpace(debitCellValue) && !decimal.TryParse(debitCellValue, out value))
                        {
                            this.salesSpreadSheet.ActiveSheet.Range[i, j].AddComment().Text = "Decimal values are invalid.";
                            this.salesSpreadSheet.ActiveGrid.InvalidateCell(i, j);
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            validationResult = false;
                        }
                    }

                    // The comparison is exact, with no tolerance. For example, Total 1180 against
                    // amounts of 1000 and 180 passes, but against 1000 and 179.99 the Total cell
                    // is flagged with the sum 1179.99.
                    if ((total - finalSumOfTotal) != 0)
                    {
                        this.salesSpreadSheet.ActiveSheet.Range[i, this.totalColumnIndex].AddComment().Text = String.Format("Total value is not matching. Total debit amount is: {0}", finalSumOfTotal.ToString());
                        this.salesSpreadSheet.ActiveGrid.InvalidateCell(i, this.totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        validationResult = false;
                    }
                }

                // The ledger check runs after all rows, even when rows already failed, and its
                // failure sets the same general message.
                if (!ValidationInputLedgers())
                {
                    errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                    validationResult = false;
                }

                return validationResult;
            }
            catch (Exception exc)
            {
                // The error is logged with its details and then rethrown, so the caller still gets
                // the exception.
                _logger.Error("Exception while marking error for invalid input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Compares ledger names from the pre-processor with ledgers held in ledgersMap. Customer
        /// names that are not in Tally are marked in the Customer_Name column. Header names that
        /// are not in Tally are marked on the header cell only when some row uses them with an
        /// amount other than zero. Depends on customerNameColumnIndex having been set by
        /// ValidateInputDataAndSetError.
        /// </summary>
        private bool ValidationInputLedgers()
        {
            try
            {
                var inputLedgersFromProcessor = this.PreProcessorLoader.GetInputLedgers();

                // Every name is uppercased on both sides, so the comparisons below ignore letter
                // case. First throws if the pre-processor result has no entry with the given key.
                var salesLedgers =
                    inputLedgersFromProcessor
                        .First(l => "Sales".Equals(l.Key))
                        .Value
                        .Select(l => l.ToUpper()).ToList();
                var salesPartyNameLedgers =
                    inputLedgersFromProcessor
                        .First(l => "SalesPartyNameLedgers".Equals(l.Key))
                        .Value
                        .Select(l => l.ToUpper()).ToList();
                var stockItemLedgers =
                    inputLedgersFromProcessor
                        .First(l => "Duties and Taxes".Equals(l.Key))
                        .Value
                        .Select(l => l.ToUpper()).ToList();
                var expenseLedgers =
                    inputLedgersFromProcessor
                        .First(l => "Expenses / Income".Equals(l.Key))
                        .Value.Select(l => l.ToUpper()).ToList();
                var roundOffLedgers = inputLedgersFromProcessor["Rounding Off"].Select(l => l.ToUpper()).ToList();

                var taxLedgersFromTally = this.ledgersMap["TaxLedger"].Select(l => l.Name.ToUpper()).ToList();

                var salesLedgersFromTally = this.ledgersMap["SalesAndExpenseLedger"].Select(l => l.Name.ToUpper()).ToList();
                var expenseLedgersFromTally = this.ledgersMap["ExpenseLedgers"].Select(l => l.Name.ToUpper()).ToList();
                // Sales columns are accepted when they match any tax, sales or expense ledger in
                // Tally. Union also drops duplicate names.
                salesLedgersFromTally = taxLedgersFromTally.Union(salesLedgersFromTally).Union(expenseLedgersFromTally).ToList();
                var roundOffLedgersFromTally = this.ledgersMap["SalesRoundingOffLedgers"].Select(l => l.Name.ToUpper()).ToList();

                // Except leaves only the input names that Tally lacks, without duplicates. These
                // lists hold the candidates for marking.
                var allSalesLedgers = salesLedgers.Except(salesLedgersFromTally).ToList();
                var allsalesPartyNameLedgers = salesPartyNameLedgers.Except(this.ledgersMap["SalesPartyNameLedgers"].Select(l => l.Name.ToUpper()).ToList()).ToList();
                var allstockItemLedgers = stockItemLedgers.Except(taxLedgersFromTally).ToList();
                var allexpenseLedgers = expenseLedgers.Except(expenseLedgersFromTally).ToList();
                var allRoundOffLedgers = roundOffLedgers.Except(roundOffLedgersFromTally).ToList();

                bool validationResult = true;

                // The row bound here comes from the grid's RowCount, while the earlier loop used
                // the sheet's used range. Both loops stop at the first fully blank row.
                int rowCount = this.salesSpreadSheet.ActiveGrid.RowCount;
                int columnCount = this.salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                for (int j = this.actualDataStartRow; j <= rowCount; j++)
                {
                    if (this.salesSpreadSheet.ActiveSheet.Range[j, 1, j, columnCount].IsBlank)
                    {
                        break;
                    }

                    string partyValue = this.salesSpreadSheet.ActiveSheet.Range[j, this.customerNameColumnIndex].DisplayText;
                    // The name is matched in uppercase, but the cell text is recorded as the user
                    // typed it.
                    if (!string.IsNullOrWhiteSpace(partyValue) && allsalesPartyNameLedgers.Contains(partyValue.ToUpper()))
                    {
                        this.invalidInputSalesPartyNameLedgers.Add(partyValue);
                        this.salesSpreadSheet.ActiveSheet.Range[j, this.customerNameColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                        this.salesSpreadSheet.ActiveGrid.InvalidateCell(j, this.customerNameColumnIndex);
                        validationResult = false;
                    }
                }

                // Each header is uppercased and then used both for the list lookups and as the
                // column name in ResultDataTable. DataTable column lookup falls back to a match
                // that ignores case, so the uppercased name still finds the column.
                for (int i = 0; i < columnCount; i++)
                {
                    string cellValue = this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText.ToUpper();

                    // A sales header that is unknown to Tally is flagged only if some row holds a
                    // value that is neither blank nor zero. For example, "FREIGHT" with 0 in every
                    // row passes, but one row holding 50, or any text that is not a number, flags
                    // it.
                    if (allSalesLedgers.Contains(cellValue))
                    {
                        // check and mark for sales ledgers
                        bool isInvalidLedger = false;
                        foreach (DataRow dr in ResultDataTable.Rows)
                        {
                            if (dr[cellValue] == null || string.IsNullOrWhiteSpace(dr[cellValue].ToString())) continue;
                            decimal value;
                            if (decimal.TryParse(dr[cellValue].ToString(), out value))
                            {
                                decimal defaultValue = 0.00m;
                                // Decimal equality ignores scale, so "0", "0.00" and "0.000" all
                                // count as zero and are skipped.
                                if (defaultValue.Equals(value))
                                {
                                    continue;
                                }
                            }

                            isInvalidLedger = true;
                            break;
                        }

                        if (isInvalidLedger)
                        {
                            this.invalidInputSalesLedgers.Add(cellValue);
                            this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].AddComment().Text = "Ledger does not exists in tally.";
                            this.salesSpreadSheet.ActiveGrid.InvalidateCell(1, i);
                            validationResult = false;
                        }
                    }

                    // Expense headers go through the same test and are recorded in
                    // invalidInputExpenseLedgers. A header found in several lists gets a comment
                    // from each of them.
                    if (allexpenseLedgers.Contains(cellValue))
                    {
                        // check and mark for expense ledgers
                        bool isInvalidLedger = false;
                        foreach (DataRow dr in ResultDataTable.Rows)
                        {
                            if (dr[cellValue] == null || string.IsNullOrWhiteSpace(dr[cellValue].ToString())) continue;
                            decimal value;
                            if (decimal.TryParse(dr[cellValue].ToString(), out value))
                            {
                                decimal defaultValue = 0.00m;
                                if (defaultValue.Equals(value))
                                {
                                    continue;
                                }
                            }

                            isInvalidLedger = true;
                            break;
                        }

                        if (isInvalidLedger)
                        {
                            this.invalidInputExpenseLedgers.Add(cellValue);
                            this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].AddComment().Text = "Ledger does not exists in tally.";
                            this.salesSpreadSheet.ActiveGrid.InvalidateCell(1, i);
                            validationResult = false;
                        }
                    }

                    // Duties and taxes headers that are unknown to Tally are tested the same way
                    // and are recorded in invalidInputTaxLedgers.
                    if (allstockItemLedgers.Contains(cellValue))
                    {
                        // check and mark for tax ledgers
                        bool isInvalidLedger = false;
                        foreach (DataRow dr in ResultDataTable.Rows)
                        {
                            if (dr[cellValue] == null || string.IsNullOrWhiteSpace(dr[cellValue].ToString())) continue;
                            decimal value;
                            if (decimal.TryParse(dr[cellValue].ToString(), out value))
                            {
                                decimal defaultValue = 0.00m;
                                if (defaultValue.Equals(value))
                                {
                                    continue;
                                }
                            }

                            isInvalidLedger = true;
                            break;
                        }

                        if (isInvalidLedger)
                        {
                            this.invalidInputTaxLedgers.Add(cellValue);
                            this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].AddComment().Text = "Ledger does not exists in tally.";
                            this.salesSpreadSheet.ActiveGrid.InvalidateCell(1, i);
                            validationResult = false;
                        }
                    }

                    // Rounding-off headers that are unknown to Tally are tested the same way and
                    // are recorded in invalidInputRoundingOffLedgers.
                    if (allRoundOffLedgers.Contains(cellValue.ToUpper()))
                    {
                        // check and mark for rounding off ledgers
                        bool isInvalidLedger = false;
                        foreach (DataRow dr in ResultDataTable.Rows)
                        {
                            if (dr[cellValue] == null || string.IsNullOrWhiteSpace(dr[cellValue].ToString())) continue;
                            decimal value;
                            if (decimal.TryParse(dr[cellValue].ToString(), out value))
                            {
                                decimal defaultValue = 0.00m;
                                if (defaultValue.Equals(value))
                                {
                                    continue;
                                }
                            }

                            isInvalidLedger = true;
                            break;
                        }

                        if (isInvalidLedger)
                        {
                            this.invalidInputRoundingOffLedgers.Add(cellValue);
                            this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[i].AddComment().Text = "Ledger does not exists in tally.";
                            this.salesSpreadSheet.ActiveGrid.InvalidateCell(1, i);
                            validationResult = false;
                        }
                    }
                }

                return validationResult;
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while validating input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Opens the template, and for each header in row 1 that reads "Rounding Off" in any letter
        /// case, takes the value in row 2 below it. The result replaces the "Rounding Off" entry in
        /// inputLedgers. All used columns, including the last one, are scanned.
        /// </summary>
        private void SetInputRoundingOffLedgers()
        {
            try
            {
                List<string> inputLedgerList = new List<string>();

                // The engine is disposed when this block ends, and the workbook is never saved, so
                // the template file stays unchanged.
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorksheet sheet = application.Workbooks[0].Worksheets[0];

                    // When the grid has no rows, nothing is read and the entry is set to an empty
                    // list.
                    if (this.salesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        var columnCount1 = sheet.UsedRange.Columns.Count();
                        for (int j = 1; j <= columnCount1; j++)
                        {
                            if ("Rounding Off".ToUpper().Equals(sheet.Range[1, j].Value.ToUpper()))
                            {
                                inputLedgerList.Add(sheet.Range[2, j].Value);
                            }
                        }
                    }
                    this.inputLedgers["Rounding Off"] = inputLedgerList;
                }
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while setting input rounding off ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Builds a dropdown of Tally rounding-off ledgers for each "Rounding Off" header in the
        /// template, then saves the template in place. Returns without touching the file when
        /// ledgersMap has no "SalesRoundingOffLedgers" entry.
        /// </summary>
        private void SetRoundingOffDropdownValues()
        {
            try
            {
                if (!this.ledgersMap.ContainsKey("SalesRoundingOffLedgers"))
                {
                    return;
                }

                List<int> roundOffColumns = new List<int>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet sheet = workbook.Worksheets[0];

                    if (this.salesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        var columnCount1 = sheet.UsedRange.Columns.Count();
                        // The scan covers columns 1 up to, but not including, the used column
                        // count.
                        for (int j = 1; j < columnCount1; j++)
                        {
                            if ("Rounding Off".ToUpper().Equals(sheet.Range[1, j].Value.ToUpper()))
                            {
                                roundOffColumns.Add(j);
                            }
                        }
                    }

                    foreach (var col in roundOffColumns)
                    {
                        // The dropdown is attached to the row just above actualDataStartRow in
                        // each matched column.
                        var validation = sheet.Range[this.actualDataStartRow - 1, col].DataValidation;
                        List<string> salesRoundOffLedger = this.ledgersMap["SalesRoundingOffLedgers"].Select(l => l.Name).ToList();
                        salesRoundOffLedger.Sort();

                        // The hidden list sheet is created only once. Later columns reuse it and
                        // refill it with the same sorted names.
                        if (workbook.Worksheets.Where(w => "SALES_ROUNDING_OFF_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("SALES_ROUNDING_OFF_LEDGERS");
                        }

                        IWorksheet ledgerSheet = workbook.Worksheets["SALES_ROUNDING_OFF_LEDGERS"];
                        // Clearing first removes names from an earlier save, so the list holds
                        // only the ledgers now in ledgersMap.
                        ledgerSheet.Clear();
                        ledgerSheet.Visibility = WorksheetVisibility.Hidden;

                        // With no rounding-off ledgers in Tally, the sheet stays empty and no
                        // validation is set on the cell.
                        if (salesRoundOffLedger.Count > 0)
                        {
                            var expenseRange = ledgerSheet.Range;
                            int i = 0;
                            foreach (string partyName in salesRoundOffLedger)
                            {
                                // The pre-increment writes the sorted names into column A starting
                                // at row 1, with no gaps, so UsedRange below covers exactly these
                                // names.
                                expenseRange[++i, 1].Value = partyName;
                            }

                            validation.AllowType = ExcelDataType.User;
                            // The dropdown draws its entries from the hidden sheet. With the error
                            // box turned off, a name outside the list is not blocked by an error
                            // dialog.
                            validation.DataRange = ledgerSheet.UsedRange;
                            validation.ShowErrorBox = false;
                            validation.IsPromptBoxVisible = true;
                            validation.ShowPromptBox = true;
                            validation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }
                    // Overwrites the template file, so the hidden sheet and the dropdown are
                    // present whenever the template is opened later.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while setting expense dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }

        /// <summary>
        /// Works like the rounding-off reader, but for headers reading "Expenses / Income" in any
        /// letter case. It stores the row-2 values under that key in inputLedgers. Like the
        /// dropdown method, it scans columns up to, but not including, the used column count.
        /// </summary>
        private void SetInputExpenseLedgers()
        {
            try
            {
                List<string> inputLedgerList = new List<string>();

                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorksheet sheet = application.Workbooks[0].Worksheets[0];

                    if (this.salesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        var columnCount1 = sheet.UsedRange.Columns.Count();
                        for (int j = 1; j < columnCount1; j++)
                        {
                            if ("Expenses / Income".ToUpper().Equals(sheet.Range[1, j].Value.ToUpper()))
                            {
                                inputLedgerList.Add(sheet.Range[2, j].Value);
                            }
                        }
                    }
                    this.inputLedgers["Expenses / Income"] = inputLedgerList;
                }
            }
            catch (Exception exc)
            {
                _logger.Error("Exception while setting input expense ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(exc));
                throw;
            }
        }
    }
}
