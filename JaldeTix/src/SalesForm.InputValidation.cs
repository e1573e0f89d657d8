/*
 * Checks the sales sheet shown in the grid before its rows are used, and builds lists of ledger
 * names from a template workbook. ValidateInputDataAndSetError finds the required header columns
 * by exact text and stores their 1-based positions in shared fields. It then checks each data row
 * up to the first blank one and finally calls ValidationInputLedgers, which reads the customer
 * column index stored there. ValidationInputLedgers compares uppercased input ledger names with
 * those held in ledgersMap. Each problem cell gets a cell comment and is redrawn, and every method
 * logs an exception and rethrows it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Syncfusion.XlsIO;
using Utility;

namespace JaldeTix
{
    public partial class SalesForm : Form
    {
        #region private members

        /// <summary>
        /// Returns false when any customer name or any ledger header column with a non-zero amount
        /// is not among the known ledgers. Each offending name is added to the matching
        /// invalidInput list and its cell is marked. It needs customerNameColumnIndex and
        /// ResultDataTable to be filled before it runs.
        /// </summary>
        private bool ValidationInputLedgers()
        {
            try
            {
                // First throws InvalidOperationException when a group key is absent, so the map
                // must hold all four groups looked up by First below.
                Dictionary<string, List<string>> inputLedgersMap = this.PreProcessorLoader.GetInputLedgers();

                // Names are uppercased on both sides so that the Except and Contains checks below
                // ignore letter case.
                List<string> inputAllSalesLedgers = inputLedgersMap.First(l => "Sales".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                List<string> inputSalesParty = inputLedgersMap.First(l => "SalesPartyNameLedgers".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                List<string> inputTaxLedgers = inputLedgersMap.First(l => "Duties and Taxes".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                List<string> inputExpenseLedgers = inputLedgersMap.First(l => "Expenses / Income".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                // The indexer throws KeyNotFoundException rather than InvalidOperationException
                // when "Rounding Off" is missing.
                List<string> inputRoundingOffLedgers = inputLedgersMap["Rounding Off"].Select(l => l.ToUpper()).ToList();

                // ledgersMap must contain all five keys read here, or the indexer throws.
                List<string> taxLedgers = ledgersMap["TaxLedger"].Select(l => l.Name.ToUpper()).ToList();
                List<string> salesLedgersAndSalesExpenditures = ledgersMap["SalesAndExpenseLedger"].Select(l => l.Name.ToUpper()).ToList();
                List<string> tallyExpenseLedgers = ledgersMap["ExpenseLedgers"].Select(l => l.Name.ToUpper()).ToList();
                List<string> salesRoundingOffLedgers = ledgersMap["SalesRoundingOffLedgers"].Select(l => l.Name.ToUpper()).ToList();
                List<string> salesPartyNameLedgers = ledgersMap["SalesPartyNameLedgers"].Select(l => l.Name.ToUpper()).ToList();

                // Tax ledgers are merged into the sales set, so a sales-group input naming a tax
                // ledger is not reported as an unknown sales ledger.
                salesLedgersAndSalesExpenditures = taxLedgers.Union(salesLedgersAndSalesExpenditures).ToList();

                // Except yields the distinct input names absent from the known list; for example,
                // input {"SALES 18%", "FREIGHT"} against known {"SALES 18%"} gives {"FREIGHT"}.
                List<string> diffraenceSalesLedgers = inputAllSalesLedgers.Except(salesLedgersAndSalesExpenditures).ToList();
                List<string> differenceSalesPartyLedgers = inputSalesParty.Except(salesPartyNameLedgers).ToList();
                List<string> differenceTaxLedgers = inputTaxLedgers.Except(taxLedgers).ToList();
                List<string> differenceExpenseLedgers = inputExpenseLedgers.Except(tallyExpenseLedgers).ToList();
                List<string> differenceRoundingOffLedgers = inputRoundingOffLedgers.Except(salesRoundingOffLedgers).ToList();

                int rowCount = this.salesSpreadSheet.ActiveGrid.RowCount;
                // The column count comes from the used cells of header row 1 and bounds both the
                // blank-row test and the header scan.
                int colCount = this.salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                bool isAllLedgersValid = true;

                for (int row = this.actualDataStartRow; row <= rowCount; row++)
                {
                    // Scanning stops at the first row that is blank across all header columns, so
                    // rows after a gap are never checked.
                    bool isBlank = this.salesSpreadSheet.ActiveSheet.Range[row, 1, row, colCount].IsBlank;
                    if (isBlank) break;

                    string currentSalesPartyLedger = this.salesSpreadSheet.ActiveSheet.Range[row, this.customerNameColumnIndex].DisplayText;

                    // Blank customer names are skipped here, because ValidateInputDataAndSetError
                    // flags them with its own comment.
                    if (!(string.IsNullOrWhiteSpace(currentSalesPartyLedger)) && differenceSalesPartyLedgers.Contains(currentSalesPartyLedger.ToUpper()))
                    {
                        // The same name is added once per row it appears in, so the list can hold
                        // duplicates.
                        this.invalidInputSalesPartyNameLedgers.Add(currentSalesPartyLedger);

                        IComment comment = this.salesSpreadSheet.ActiveSheet.Range[row, this.customerNameColumnIndex].AddComment();
                        comment.Text = "Kindly select valid customer name.";
                        this.salesSpreadSheet.ActiveGrid.InvalidateCell(row, this.customerNameColumnIndex);
                        isAllLedgersValid = false;
                    }
                }

                // col is a zero-based index into the column collection of header row 1.
                for (int col = 0; col < colCount; col++)
                {
                    // The uppercased header text is looked up in the uppercased difference lists
                    // and is also used as the ResultDataTable column name, whose lookup by name
                    // tolerates case differences.
                    string columnName = this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText.ToUpper();
                    bool containsValue;

                    // An unknown sales ledger column is only reported if some row holds a
                    // non-blank, non-zero value under it, so unused columns pass.
                    if (diffraenceSalesLedgers.Contains(columnName))
                    {
                        containsValue = false;
                        foreach (DataRow row in this.ResultDataTable.Rows)
                        {
                            // A database null converts to an empty string, so null cells are
                            // skipped like blank ones.
                            if (row[columnName] != null && !string.IsNullOrWhiteSpace(row[columnName].ToString()))
                            {
                                // Values that parse to zero are skipped; for example, "0", "0.00"
                                // and "" never mark the column, while "12.5" does.
                                if (decimal.TryParse(row[columnName].ToString(), out decimal foo))
                                {
                                    decimal number = 0;
                                    if (number.Equals(foo))
                                    {
                                        continue;
                                    }
                                }
                                // Non-blank text that does not parse as a decimal also counts as a
                                // value, so the column is reported and the scan stops.
                                containsValue = true;
                                break;
                            }
                        }

                        if (containsValue)
                        {
                            this.invalidInputSalesLedgers.Add(columnName);

                            IComment comment = this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[col].AddComment();
                            comment.Text = "Ledger does not exists in tally.";
                            this.salesSpreadSheet.ActiveGrid.InvalidateCell(1, col);
                            isAllLedgersValid = false;
                        }
                    }

                    // Each header is tested against all four difference lists independently, so
                    // one name can land in several invalid lists and receive several cell
                    // comments.
                    if (differenceExpenseLedgers.Contains(columnName))
                    {
                        containsValue = false;
                        foreach (DataRow row in this.ResultDataTable.Rows)
                        {
                            if (row[columnName] != null && !string.IsNullOrWhiteSpace(row[columnName].ToString()))
                            {
                                if (decimal.TryParse(row[columnName].ToString(), out decimal foo))
                                {
                                    decimal number = 0;
                                    if (number.Equals(foo))
                                    {
                                        continue;
                                    }
                                }
                                containsValue = true;
                                break;
                            }
                        }

                        // Same rule as for sales columns: only a non-zero amount in some row makes
                        // an unknown expense ledger an error.
                        if (containsValue)
                        {
                            this.invalidInputExpenseLedgers.Add(columnName);

                            IComment comment = this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[col].AddComment();
                            comment.Text = "Ledger does not exists in tally.";
                            this.salesSpreadSheet.ActiveGrid.InvalidateCell(1, col);
                            isAllLedgersValid = false;
                        }
                    }

                    // Tax ledger columns are compared only with the tax list, not with the merged
                    // sales set.
                    if (differenceTaxLedgers.Contains(columnName))
                    {
                        containsValue = false;
                        foreach (DataRow row in this.ResultDataTable.Rows)
                        {
                            if (row[columnName] != null && !string.IsNullOrWhiteSpace(row[columnName].ToString()))
                            {
                                if (decimal.TryParse(row[columnName].ToString(), out decimal foo))
                                {
                                    decimal number = 0;
                                    if (number.Equals(foo))
                                    {
                                        continue;
                                    }
                                }
                                containsValue = true;
                                break;
                            }
                        }

                        if (containsValue)
                        {
                            this.invalidInputTaxLedgers.Add(columnName);

                            IComment comment = this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[col].AddComment();
                            comment.Text = "Ledger does not exists in tally.";
                            this.salesSpreadSheet.ActiveGrid.InvalidateCell(1, col);
                            isAllLedgersValid = false;
                        }
                    }

                    // Rounding-off columns follow the same blank-or-zero exemption as the other
                    // groups.
                    if (differenceRoundingOffLedgers.Contains(columnName.ToUpper()))
                    {
                        containsValue = false;
                        foreach (DataRow row in this.ResultDataTable.Rows)
                        {
                            if (row[columnName] != null && !string.IsNullOrWhiteSpace(row[columnName].ToString()))
                            {
                                if (decimal.TryParse(row[columnName].ToString(), out decimal foo))
                                {
                                    decimal number = 0;
                                    if (number.Equals(foo))
                                    {
                                        continue;
                                    }
                                }
                                containsValue = true;
                                break;
                            }
                        }

                        if (containsValue)
                        {
                            this.invalidInputRoundingOffLedgers.Add(columnName);

                            IComment comment = this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[col].AddComment();
                            comment.Text = "Ledger does not exists in tally.";
                            this.salesSpreadSheet.ActiveGrid.InvalidateCell(1, col);
                            isAllLedgersValid = false;
                        }
                    }
                }
                // A single invalid cell or column is enough to make the result false, even though
                // every cell is still checked and marked.
                return isAllLedgersValid;
            }
            catch (Exception ex)
            {
                // `throw;` rethrows after logging and keeps the original stack trace for the
                // caller.
                _logger.Error("Exception while validating input ledgers. Exception: "
                    + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns false with errorMessage set when a required column is missing, returning at the
        /// first one found absent. Otherwise it marks each invalid cell in the data rows and
        /// reports one general failure message. It also fills the column index fields that
        /// ValidationInputLedgers and later steps read.
        /// </summary>
        private bool ValidateInputDataAndSetError(out string errorMessage)
        {
            try
            {
                bool isValid = true;
                errorMessage = string.Empty;

                // Indexes are reset to -1 so that positions left from an earlier sheet cannot
                // satisfy the missing-column checks below.
                this.customerNameColumnIndex = -1;
                this.customerGstInColumnIndex = -1;
                this.placeOfSupplyColumnIndex = -1;
                this.statusColumnIndex = -1;
                this.statusCommentsColumnIndex = -1;
                this.totalColumnIndex = -1;
                this.narrationColumnIndex = -1;
                this.roundOffColumnIndex = -1;
                this.invoiceDateColumnIndex = -1;
                this.invoiceNumberColumnIndex = -1;
                this.salesChildVoucherTypeColumnIndex = -1;

                // A grid with fewer rows than actualDataStartRow - 1 is rejected before any header
                // is read.
                if (this.salesSpreadSheet.ActiveGrid.RowCount < this.actualDataStartRow - 1)
                {
                    errorMessage = "Sales sheet is invalid and has does not have column values.";
                    return false;
                }

                int colCount = this.salesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                for (int col = 0; col < colCount; col++)
                {
                    // Header names are matched exactly and with case; if a header appears twice,
                    // the later column wins.
                    if ("Customer_Name".Equals(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                    {
                        // col + 1 turns the zero-based position into the 1-based column number
                        // used by Range[row, col].
                        this.customerNameColumnIndex = col + 1;
                    }

                    if ("Customer_GSTIN".Equals(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                    {
                        this.customerGstInColumnIndex = col + 1;
                    }

                    if ("Place_of_Supply".Equals(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                    {
                        this.placeOfSupplyColumnIndex = col + 1;
                    }

                    if ("Status".Equals(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                    {
                        this.statusColumnIndex = col + 1;
                    }

                    if ("StatusComments".Equals(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                    {
                        this.statusCommentsColumnIndex = col + 1;
                    }

                    if ("Narration".Equals(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                    {
                        this.narrationColumnIndex = col + 1;
                    }

                    if ("Invoice_Date".Equals(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                    {
                        this.invoiceDateColumnIndex = col + 1;
                    }

                    if ("Invoice_Number".Equals(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                    {
                        this.invoiceNumberColumnIndex = col + 1;
                    }

                    if ("Total".Equals(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                    {
                        // The round-off column is taken to be the one directly left of Total; for
                        // example, Total at zero-based 7 gives totalColumnIndex 8 and
                        // roundOffColumnIndex 7.
                        this.roundOffColumnIndex = col;
                        this.totalColumnIndex = col + 1;
                    }

                    if ("Voucher_Type".Equals(this.salesSpreadSheet.ActiveSheet.Rows[1].Columns[col].DisplayText))
                    {
                        this.salesChildVoucherTypeColumnIndex = col + 1;
                    }
                }

                // Columns are checked in a fixed order and only the first missing one is reported;
                // Customer_GSTIN is located but not required.
                if (this.customerNameColumnIndex == -1)
                {
                    errorMessage = "Customer_Name column does not exists.";
                    return false;
                }

                if (this.placeOfSupplyColumnIndex == -1)
                {
                    errorMessage = "Place_of_Supply column does not exists.";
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

                if (this.salesChildVoucherTypeColumnIndex == -1)
                {
                    errorMessage = "Voucher_Type column does not exists.";
                    return false;
                }

                int rowCount = this.salesSpreadSheet.ActiveGrid.RowCount;

                // Rows are read up to the first fully blank row, the same stopping rule
                // ValidationInputLedgers uses.
                for (int row = this.actualDataStartRow; row <= rowCount; row++)
                {
                    bool isBlank = this.salesSpreadSheet.ActiveSheet.Range[row, 1, row, colCount].IsBlank;
                    if (isBlank) break;

                    // Only emptiness of the date cell is tested here, although the message speaks
                    // of a format.
                    if (string.IsNullOrWhiteSpace(this.salesSpreadSheet.ActiveSheet.Range[row, this.invoiceDateColumnIndex].DisplayText))
                    {
                        IComment comment = this.salesSpreadSheet.ActiveSheet.Range[row, this.invoiceDateColumnIndex].AddComment();
                        comment.Text = "Invoice Date is not at per DD-MMM-YY format.";
                        this.salesSpreadSheet.ActiveGrid.InvalidateCell(row, this.invoiceDateColumnIndex);
                        // Every row-level failure sets the same general message, so the cell
                        // comments carry the detail.
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    if (string.IsNullOrWhiteSpace(this.salesSpreadSheet.ActiveSheet.Range[row, this.customerNameColumnIndex].DisplayText))
                    {
                        IComment comment = this.salesSpreadSheet.ActiveSheet.Range[row, this.customerNameColumnIndex].AddComment();
                        comment.Text = "Kindly select valid customer name.";
                        this.salesSpreadSheet.ActiveGrid.InvalidateCell(row, this.customerNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    // A blank voucher type gets only this comment, because the existence check
                    // below requires a non-blank value.
                    if (string.IsNullOrWhiteSpace(this.salesSpreadSheet.ActiveSheet.Range[row, this.salesChildVoucherTypeColumnIndex].DisplayText))
                    {
                        IComment comment = this.salesSpreadSheet.ActiveSheet.Range[row, this.salesChildVoucherTypeColumnIndex].AddComment();
                        comment.Text = "Kindly provide valid voucher type.";
                        this.salesSpreadSheet.ActiveGrid.InvalidateCell(row, this.salesChildVoucherTypeColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    string salesVoucherType = this.salesSpreadSheet.ActiveSheet.Range[row, this.salesChildVoucherTypeColumnIndex].DisplayText;

                    // A voucher type is valid only if salesChildVoucherTypes contains the
                    // displayed text as shown.
                    if (!string.IsNullOrWhiteSpace(salesVoucherType) && !this.salesChildVoucherTypes.Contains(salesVoucherType))
                    {
                        IComment comment = this.salesSpreadSheet.ActiveSheet.Range[row, this.salesChildVoucherTypeColumnIndex].AddComment();
                        comment.Text = "Voucher Type does not exists in tally.";
                        this.salesSpreadSheet.ActiveGrid.InvalidateCell(row, this.salesChildVoucherTypeColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    string statusDisplayText = this.salesSpreadSheet.ActiveSheet.Range[row, this.statusColumnIndex].DisplayText;

                    // Status must be blank or exactly "NotStarted"; any other text, such as a
                    // status from an earlier run, is flagged.
                    if (!(string.IsNullOrWhiteSpace(statusDisplayText)) && !"NotStarted".Equals(statusDisplayText))
                    {
                        IComment comment = this.salesSpreadSheet.ActiveSheet.Range[row, this.statusColumnIndex].AddComment();
                        comment.Text = "Status value is incorrect. It should be NotStarted or blank.";
                        this.salesSpreadSheet.ActiveGrid.InvalidateCell(row, this.statusColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    string totalString = this.salesSpreadSheet.ActiveSheet.Range[row, this.totalColumnIndex].DisplayText;
                    // total stays 0 when the cell is blank, and TryParse sets it to 0 on failure,
                    // so the mismatch test below can also mark the same cell.
                    decimal total = 0;

                    if (string.IsNullOrWhiteSpace(totalString))
                    {
                        IComment comment = this.salesSpreadSheet.ActiveSheet.Range[row, this.totalColumnIndex].AddComment();
                        comment.Text = "Total value can not be blank.";
                        this.salesSpreadSheet.ActiveGrid.InvalidateCell(row, this.totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }
                    else if (!decimal.TryParse(totalString, out total))
                    {
                        IComment comment = this.salesSpreadSheet.ActiveSheet.Range[row, this.totalColumnIndex].AddComment();
                        comment.Text = "Total value is not a valid decimal.";
                        this.salesSpreadSheet.ActiveGrid.InvalidateCell(row, this.totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    decimal totalCreditAmount = 0;
                    // Credits are summed from the Narration column up to, but not including,
                    // Total, which takes in the round-off column; for example, Narration at 5 and
                    // Total at 9 sums columns 5 to 8. If Narration lies right of Total, nothing is
                    // summed.
                    for (int col = this.narrationColumnIndex; col < this.totalColumnIndex; col++)
                    {
                        decimal currentValue = RoundingCellValue(row, col);
                        totalCreditAmount += currentValue;
                    }
                    // The comparison is exact, so any difference left after RoundingCellValue,
                    // however small, is reported along with the computed credit sum.
                    if (total - totalCreditAmount != decimal.Zero)
                    {
                        IComment comment = this.salesSpreadSheet.ActiveSheet.Range[row, this.totalColumnIndex].AddComment();
                        comment.Text = $"Total value is not matching. Total credit amount is: {totalCreditAmount.ToString()}";
                        this.salesSpreadSheet.ActiveGrid.InvalidateCell(row, this.totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }
                }

                // Ledger validation runs even when row checks have already failed, so ledger
                // comments are added alongside them; it relies on customerNameColumnIndex set
                // above.
                if (!this.ValidationInputLedgers())
                {
                    errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                    isValid = false;
                }
                return isValid;
            }
            catch (Exception ex)
            {
                // Logs and rethrows, leaving the caller to handle the failure.
                _logger.Error("Exception while marking error for invalid input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fills inputLedgers["Expenses / Income"] with the row-2 entries under every template
        /// header that reads "Expenses / Income", ignoring case.
        /// </summary>
        private void SetInputExpenseLedgers()
        {
            try
            {
                List<string> expenseLedgers = new List<string>();

                // The engine is disposed by the using block, which releases the workbook opened
                // from the template.
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Xlsx;

                    // The template file at CsvTemplateFilePath is opened again on every call, and
                    // only its first worksheet is read.
                    application.Workbooks.Add(this.CsvTemplateFilePath);
                    IWorksheet sheet = application.Workbooks[0].Worksheets[0];

                    // The guard tests the sales grid, not the template; when the grid is empty, an
                    // empty list is stored.
                    if (this.salesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int usedcCol = sheet.UsedRange.Columns.Count();

                        // Columns are 1-based, and the loop stops before the last used column, so
                        // a group header there is not collected.
                        for (int usedCol = 1; usedCol < usedcCol; usedCol++)
                        {
                            if ("Expenses / Income".ToUpper().Equals(sheet.Range[1, usedCol].Value.ToUpper()))
                            {
                                // The ledger name is the row-2 cell under the matching header;
                                // several matching headers add several names.
                                expenseLedgers.Add(sheet.Range[2, usedCol].Value);
                            }
                        }
                    }

                    // Assigning by key replaces any list stored earlier for this group.
                    this.inputLedgers["Expenses / Income"] = expenseLedgers;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting input expense ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fills inputLedgers["Duties and Taxes"] from the template in the same way, taking the
        /// row-2 entry under each matching header.
        /// </summary>
        private void SetInputTaxLedgers()
        {
            try
            {
                List<string> taxLedgers = new List<string>();

                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Xlsx;

                    application.Workbooks.Add(this.CsvTemplateFilePath);
                    IWorksheet sheet = application.Workbooks[0].Worksheets[0];

                    if (this.salesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int usedcCol = sheet.UsedRange.Columns.Count();

                        // As in the expense scan, the loop ends before the last used column.
                        for (int usedCol = 1; usedCol < usedcCol; usedCol++)
                        {
                            if ("Duties and Taxes".ToUpper().Equals(sheet.Range[1, usedCol].Value.ToUpper()))
                            {
                                taxLedgers.Add(sheet.Range[2, usedCol].Value);
                            }
                        }
                    }

                    // The key string is the same one ValidationInputLedgers looks up in its own
                    // map.
                    this.inputLedgers["Duties and Taxes"] = taxLedgers;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting input tax ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fills inputLedgers["Rounding Off"] from the template's matching headers and their row-2
        /// entries.
        /// </summary>
        private void SetInputRoundingOffLedgers()
        {
            try
            {
                List<string> roundingOffLedgers = new List<string>();

                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Xlsx;

                    application.Workbooks.Add(this.CsvTemplateFilePath);
                    IWorksheet sheet = application.Workbooks[0].Worksheets[0];

                    if (this.salesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int usedcCol = sheet.UsedRange.Columns.Count();

                        // This loop uses <= and so includes the last used column, unlike the other
                        // three scans.
                        for (int usedCol = 1; usedCol <= usedcCol; usedCol++)
                        {
                            if ("Rounding Off".ToUpper().Equals(sheet.Range[1, usedCol].Value.ToUpper()))
                            {
                                roundingOffLedgers.Add(sheet.Range[2, usedCol].Value);
                            }
                        }
                    }

                    this.inputLedgers["Rounding Off"] = roundingOffLedgers;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting input rounding off ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fills inputLedgers["Sales"] with the row-2 entries under template headers reading
        /// "Sales"; the local list keeps the name expenseLedgers.
        /// </summary>
        private void SetInputSalesLedgers()
        {
            try
            {
                List<string> expenseLedgers = new List<string>();

                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Xlsx;

                    application.Workbooks.Add(this.CsvTemplateFilePath);
                    IWorksheet sheet = application.Workbooks[0].Worksheets[0];

                    if (this.salesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int usedcCol = sheet.UsedRange.Columns.Count();

                        // The header match ignores case, and the scan stops before the last used
                        // column.
                        for (int usedCol = 1; usedCol < usedcCol; usedCol++)
                        {
                            if ("Sales".ToUpper().Equals(sheet.Range[1, usedCol].Value.ToUpper()))
                            {
                                expenseLedgers.Add(sheet.Range[2, usedCol].Value);
                            }
                        }
                    }

                    // The stored list replaces any earlier "Sales" entry in inputLedgers.
                    this.inputLedgers["Sales"] = expenseLedgers;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting input Sales ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion
    }
}
