/*
 * Checks the purchase sheet shown in the spreadsheet control and prepares the CSV template
 * workbook that feeds it. ValidateInputDataAndSetError finds the required header columns and
 * stores their 1-based positions in shared fields. It then checks each data row, marking every bad
 * cell with a cell comment and a repaint, and finally calls ValidationInputLedgers.
 * ValidationInputLedgers uses those stored positions and compares the sheet's ledger names with
 * the entries in ledgersMap, so it must run after the header scan. The two template methods open
 * the file at CsvTemplateFilePath through XlsIO: one copies rounding-off ledger names into
 * inputLedgers, the other writes a rounding-off dropdown into the file and saves it. Each method
 * logs an exception and rethrows it.
 */
using BusinessEntity;
using PreProcessorLoader;
using PreProcessorLoader.Interface;
using PreProcessorUploader;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utility;

namespace JaldeTix.Tally.GSTR2A
{
    public partial class Gstr2APurchaseForm : Form
    {
        /// <summary>
        /// Returns true only when every required header exists, every data row passes its checks
        /// and ValidationInputLedgers passes. A missing header stops the method at once with a
        /// message naming that column. Row problems do not stop it: checking goes on so that every
        /// bad cell in every row is marked, and errorMessage carries one general message.
        /// </summary>
        private bool ValidateInputDataAndSetError(out string errorMessage)
        {
            try
            {
                bool isValid = true;

                // Column indexes are reset so a value found by an earlier run on another sheet
                // cannot pass the missing-column checks.
                errorMessage = string.Empty;
                placeOfSupplyColumnIndex = -1;
                cessColumnIndex = -1;
                supplierNameColumnIndex = -1;
                statusColumnIndex = -1;
                statusCommentsColumnIndex = -1;
                totalColumnIndex = -1;
                narrationColumnIndex = -1;
                roundOffColumnIndex = -1;
                invoiceDateColumnIndex = -1;
                invoiceNumberColumnIndex = -1;
                purchaseChildVoucherTypeColumnIndex = -1;

                // With actualDataStartRow at 3, a sheet with one used row is rejected here. A
                // sheet with two used rows passes, and the row loop below then has nothing to
                // check.
                if (purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count() < actualDataStartRow - 1)
                {
                    errorMessage = "Purchase sheet is invalid and has does not have column values.";
                    return false;
                }

                // Validate template data.
                int usedColumnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // Header cells are read with a 0-based column index from row 1, while Range calls
                // further on use 1-based columns, so each match stores columnIndex + 1. If a
                // header text appears twice, the later column overwrites the earlier one.
                for (int columnIndex = 0; columnIndex < usedColumnCount; columnIndex++)
                {
                    if ("Supplier_Name".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        supplierNameColumnIndex = columnIndex + 1;
                    }
                    if ("Status".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        statusColumnIndex = columnIndex + 1;
                    }
                    if ("StatusComments".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        statusCommentsColumnIndex = columnIndex + 1;
                    }
                    if ("Narration".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        narrationColumnIndex = columnIndex + 1;
                    }
                    if ("Invoice_Date".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        invoiceDateColumnIndex = columnIndex + 1;
                    }
                    if ("Invoice_Number".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        invoiceNumberColumnIndex = columnIndex + 1;
                    }
                    if ("Place_of_Supply".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        placeOfSupplyColumnIndex = columnIndex + 1;
                    }
                    if ("Cess".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        cessColumnIndex = columnIndex + 1;
                    }
                    if ("Total".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        // The round-off column is taken to be the one just left of Total. If Total
                        // is at 0-based column 9, totalColumnIndex is 10 and roundOffColumnIndex
                        // is 9, one column to its left in 1-based terms.
                        roundOffColumnIndex = columnIndex;
                        totalColumnIndex = columnIndex + 1;
                    }
                    if ("Voucher_Type".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        purchaseChildVoucherTypeColumnIndex = columnIndex + 1;
                    }
                }

                // The checks run in this fixed order, and only the first missing column is
                // reported per run.
                if (supplierNameColumnIndex == -1)
                {
                    errorMessage = "Supplier_Name column does not exists.";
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
                if (purchaseChildVoucherTypeColumnIndex == -1)
                {
                    errorMessage = "Voucher_Type column does not exists.";
                    return false;
                }

                // Validate template and inputs data.
                int rowCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                // The bound is inclusive, so the last used row is checked too. The loop begins at
                // the first data row, below the header area.
                for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                {
                    // Scanning stops at the first row that is blank across all used columns, so
                    // any rows after a gap are never checked.
                    if (purchaseSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, usedColumnCount].IsBlank)
                    {
                        break;
                    }

                    // Each failed check follows the same steps: add a cell comment, call
                    // InvalidateCell so the grid repaints the cell, set the general message and
                    // clear isValid. The loop then carries on with the next check.
                    if (string.IsNullOrWhiteSpace(purchaseSpreadSheet.ActiveSheet.Range[rowIndex, invoiceDateColumnIndex].DisplayText))
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[rowIndex, invoiceDateColumnIndex].AddComment().Text = "Invoice Date is not at per DD-MMM-YY format.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, invoiceDateColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    if (string.IsNullOrWhiteSpace(purchaseSpreadSheet.ActiveSheet.Range[rowIndex, invoiceNumberColumnIndex].DisplayText))
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[rowIndex, invoiceNumberColumnIndex].AddComment().Text = "Kindly provide valid Invoice Number.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, invoiceNumberColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    if (string.IsNullOrWhiteSpace(purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].DisplayText))
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].AddComment().Text = "Kindly select valid supplier name.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    if (string.IsNullOrWhiteSpace(purchaseSpreadSheet.ActiveSheet.Range[rowIndex, purchaseChildVoucherTypeColumnIndex].DisplayText))
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[rowIndex, purchaseChildVoucherTypeColumnIndex].AddComment().Text = "Kindly provide valid voucher type.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, purchaseChildVoucherTypeColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    string voucherType = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, purchaseChildVoucherTypeColumnIndex].DisplayText;
                    // The list lookup runs only for a non-blank value, so a blank cell gets just
                    // the comment from the blank check above and not a second one.
                    if (!string.IsNullOrWhiteSpace(voucherType) && !purchaseChildVoucherTypes.Contains(voucherType))
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[rowIndex, purchaseChildVoucherTypeColumnIndex].AddComment().Text = "Voucher Type does not exists in tally.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, purchaseChildVoucherTypeColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    string statusValue = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].DisplayText;
                    // The comparison is ordinal and case-sensitive, so "notstarted" or "NotStarted
                    // " with a trailing space is rejected. Only a blank cell or the exact text is
                    // allowed.
                    if (!string.IsNullOrWhiteSpace(statusValue) && !"NotStarted".Equals(statusValue))
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].AddComment().Text = "Status value is incorrect. It should be NotStarted or blank.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    string totalColumnValue = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].DisplayText;
                    // If the Total cell is blank or cannot be parsed, totalValue stays 0. A failed
                    // decimal.TryParse also sets it to 0. The mismatch check below then compares
                    // the debit sum against 0, which can add a second comment to the same cell.
                    decimal totalValue = new decimal();
                    if (string.IsNullOrWhiteSpace(totalColumnValue))
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].AddComment().Text = "Total value can not be blank.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }
                    else if (!decimal.TryParse(totalColumnValue, out totalValue))
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].AddComment().Text = "Total value is not a valid decimal.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }

                    decimal actualDebitTotalValue = new decimal();
                    // The debit columns are the ones strictly between Narration and Total. For
                    // example, with Narration at 5 and Total at 10, columns 6 to 9 are summed.
                    // This range includes the round-off column just left of Total whenever
                    // Narration comes before it.
                    for (int columnIndex = narrationColumnIndex + 1; columnIndex < totalColumnIndex; columnIndex++)
                    {
                        // The sum uses the value from RoundingCellValue, while the check below
                        // parses the raw display text. A cell can therefore be added to the sum
                        // and still be flagged as invalid.
                        decimal cellValue = RoundingCellValue(rowIndex, columnIndex);
                        actualDebitTotalValue += cellValue;
                        string debitColumnValue = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;

                        decimal debitCellValue = new decimal();
                        // Blank debit cells are allowed. Only a non-blank cell that does not parse
                        // as a decimal is flagged.
                        if (!string.IsNullOrWhiteSpace(debitColumnValue) && !decimal.TryParse(debitColumnValue, out debitCellValue))
                        {
                            purchaseSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].AddComment().Text = "Decimal values are invalid.";
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            isValid = false;
                        }
                    }

                    // The comparison is exact. A Total of 1180.00 against debits of 1000 and 180
                    // passes. A Total of 1180.50 against the same debits fails, and the comment
                    // shows the computed 1180.
                    if ((totalValue - actualDebitTotalValue) != 0)
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].AddComment().Text = string.Format("Total value is not matching. Total debit amount is: {0}", actualDebitTotalValue.ToString());
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isValid = false;
                    }
                }

                // The ledger check runs even when the row checks have already failed, so ledger
                // problems are marked in the same pass. It relies on the column indexes found
                // above.
                if (!ValidationInputLedgers())
                {
                    errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                    isValid = false;
                }

                // errorMessage stays empty only when true is returned.
                return isValid;
            }
            catch (System.Exception ex)
            {
                // The exception is logged with its details and rethrown, so the caller still sees
                // the failure.
                _logger.Error("Exception while marking error for invalid input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Marks supplier cells and ledger header cells whose ledger names are not found in
        /// ledgersMap. It adds each unknown name to the matching invalidInput list and returns
        /// false if any name was found. It uses supplierNameColumnIndex and actualDataStartRow, so
        /// the header scan in ValidateInputDataAndSetError must have run first.
        /// </summary>
        private bool ValidationInputLedgers()
        {
            try
            {
                // The dictionary indexers below throw KeyNotFoundException if any of these keys is
                // missing from the input ledgers or from ledgersMap.
                Dictionary<string, List<string>> inputLedgers = PreProcessorLoader.GetInputLedgers();

                // All names are upper-cased on both sides, so the matching ignores case.
                List<string> sheetLedgerAllExpense = inputLedgers["Purchase"].Select(l => l.ToUpper()).ToList();
                List<string> sheetLedgerAllPurchaseParty = inputLedgers["PurchasePartyNameLedgers"].Select(l => l.ToUpper()).ToList();
                List<string> sheetLedgerAllTax = inputLedgers["Duties and Taxes"].Select(l => l.ToUpper()).ToList();
                List<string> sheetLedgerAllIncomeExpenses = inputLedgers["Expenses / Income"].Select(l => l.ToUpper()).ToList();
                List<string> sheetLedgerAllRoundOff = inputLedgers["Rounding Off"].Select(l => l.ToUpper()).ToList();

                List<string> tallyLedgerAllExpense = ledgersMap["TaxLedger"].Select(l => l.Name.ToUpper()).ToList();
                List<string> tallyLedgerAllPurchaseParty = ledgersMap["PurchasePartyNameLedgers"].Select(l => l.Name.ToUpper()).ToList();
                List<string> tallyLedgerAllTax = ledgersMap["PurchaseAndExpenseLedger"].Select(l => l.Name.ToUpper()).ToList();
                List<string> tallyLedgerAllIncomeExpenses = ledgersMap["ExpenseLedgers"].Select(l => l.Name.ToUpper()).ToList();
                // The sheet's "Purchase" names are checked against the union of the
                // PurchaseAndExpenseLedger, TaxLedger and ExpenseLedgers entries. "Duties and
                // Taxes" names are checked against TaxLedger entries alone.
                tallyLedgerAllTax = tallyLedgerAllTax.Union(tallyLedgerAllExpense).Union(tallyLedgerAllIncomeExpenses).ToList();
                List<string> tallyLedgerAllRoundOff = ledgersMap["PurchaseRoundingOffLedgers"].Select(l => l.Name.ToUpper()).ToList();

                // Except keeps only the distinct sheet names that are absent from the known list,
                // so these lists hold just the unknown ledgers. For example, sheet names
                // {"FREIGHT", "LOCAL PURCHASE"} against known names that include "LOCAL PURCHASE"
                // leave {"FREIGHT"}.
                List<string> sheetLedgerAllPurchase = sheetLedgerAllExpense.Except(tallyLedgerAllTax).ToList();
                List<string> sheetLedgerAllPurchaseParties = sheetLedgerAllPurchaseParty.Except(tallyLedgerAllPurchaseParty).ToList();
                List<string> taxLedgers = sheetLedgerAllTax.Except(tallyLedgerAllExpense).ToList();
                List<string> expenseLedgers = sheetLedgerAllIncomeExpenses.Except(tallyLedgerAllIncomeExpenses).ToList();
                List<string> roundOffLedgers = sheetLedgerAllRoundOff.Except(tallyLedgerAllRoundOff).ToList();

                bool isValid = true;

                // Purchase party ledgers validation
                int rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;
                int usedColumnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // The bound here comes from ActiveGrid.RowCount rather than the used range, but
                // the blank-row break still ends the scan at the same first gap.
                for (int rowIndex = actualDataStartRow; rowIndex <= rowCount; rowIndex++)
                {
                    if (purchaseSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, usedColumnCount].IsBlank)
                    {
                        break;
                    }

                    string supplierName = purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].DisplayText;
                    // The match uses the upper-cased name, but the list stores the text exactly as
                    // typed in the cell.
                    if (!string.IsNullOrWhiteSpace(supplierName) && sheetLedgerAllPurchaseParties.Contains(supplierName.ToUpper()))
                    {
                        invalidInputPurchasePartyNameLedgers.Add(supplierName);

                        purchaseSpreadSheet.ActiveSheet.Range[rowIndex, supplierNameColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, supplierNameColumnIndex);
                        isValid = false;
                    }
                }

                // Sheet ledgers validation.
                for (int columnIndex = 0; columnIndex < usedColumnCount; columnIndex++)
                {
                    // Each header is tested against all four unknown-name lists on its own, so one
                    // header can be flagged and recorded under more than one category.
                    string columnHeaderName = purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText.ToUpper();

                    // Purchase ledgers
                    if (sheetLedgerAllPurchase.Contains(columnHeaderName))
                    {
                        // A flagged ledger column must carry at least one real amount in
                        // ResultDataTable.
                        bool hasValues = false;
                        foreach (DataRow dr in ResultDataTable.Rows)
                        {
                            // The row indexer looks the column up by the upper-cased header name
                            // and throws if ResultDataTable has no column by that name.
                            object columnValue = dr[columnHeaderName];

                            // A DBNull value turns into an empty string, so it is treated as blank
                            // and skipped.
                            if (columnValue != null && !string.IsNullOrWhiteSpace(columnValue.ToString()))
                            {
                                // Zero amounts such as "0" or "0.00" are skipped. Text that does
                                // not parse, such as "N/A", counts as a value and ends the scan.
                                if (decimal.TryParse(columnValue.ToString(), out decimal decimalValue) && new decimal().Equals(decimalValue))
                                {
                                    continue;
                                }

                                hasValues = true;
                                break;
                            }
                        }

                        // An unknown ledger whose column is empty or all zeros is left unflagged
                        // and does not fail validation.
                        if (hasValues)
                        {
                            // The upper-cased header is recorded, not its original spelling.
                            invalidInputPurchaseLedgers.Add(columnHeaderName);

                            purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].AddComment().Text = "Ledger does not exists in tally.";
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(1, columnIndex);
                            isValid = false;
                        }
                    }

                    // Expense ledgers
                    if (expenseLedgers.Contains(columnHeaderName))
                    {
                        // Same rule as above: an unknown expense ledger fails only if some row
                        // holds a non-zero or non-numeric value.
                        bool hasValues = false;
                        foreach (DataRow dr in ResultDataTable.Rows)
                        {
                            object columnValue = dr[columnHeaderName];

                            if (columnValue != null && !string.IsNullOrWhiteSpace(columnValue.ToString()))
                            {
                                if (decimal.TryParse(columnValue.ToString(), out decimal decimalValue) && new decimal().Equals(decimalValue))
                                {
                                    continue;
                                }

                                hasValues = true;
                                break;
                            }
                        }

                        if (hasValues)
                        {
                            invalidInputExpenseLedgers.Add(columnHeaderName);

                            purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].AddComment().Text = "Ledger does not exists in tally.";
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(1, columnIndex);
                            isValid = false;
                        }
                    }

                    // Duties and tax ledgers
                    if (taxLedgers.Contains(columnHeaderName))
                    {
                        // Tax headers are matched against the TaxLedger entries alone, not the
                        // wider union used for purchase ledgers.
                        bool hasValues = false;
                        foreach (DataRow dr in ResultDataTable.Rows)
                        {
                            object columnValue = dr[columnHeaderName];

                            if (columnValue != null && !string.IsNullOrWhiteSpace(columnValue.ToString()))
                            {
                                if (decimal.TryParse(columnValue.ToString(), out decimal decimalValue) && new decimal().Equals(decimalValue))
                                {
                                    continue;
                                }

                                hasValues = true;
                                break;
                            }
                        }

                        if (hasValues)
                        {
                            invalidInputTaxLedgers.Add(columnHeaderName);

                            purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].AddComment().Text = "Ledger does not exists in tally.";
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(1, columnIndex);
                            isValid = false;
                        }
                    }

                    // Round off ledgers
                    if (roundOffLedgers.Contains(columnHeaderName.ToUpper()))
                    {
                        // Same rule as above, for headers among the unknown rounding-off ledgers.
                        bool hasValues = false;
                        foreach (DataRow dr in ResultDataTable.Rows)
                        {
                            object columnValue = dr[columnHeaderName];

                            if (columnValue != null && !string.IsNullOrWhiteSpace(columnValue.ToString()))
                            {
                                if (decimal.TryParse(columnValue.ToString(), out decimal decimalValue) && new decimal().Equals(decimalValue))
                                {
                                    continue;
                                }

                                hasValues = true;
                                break;
                            }
                        }

                        if (hasValues)
                        {
                            invalidInputRoundingOffLedgers.Add(columnHeaderName);

                            purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].AddComment().Text = "Ledger does not exists in tally.";
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(1, columnIndex);
                            isValid = false;
                        }
                    }
                }

                // Only the supplier cells, header cells and invalidInput lists have changed.
                // errorMessage is set by the caller.
                return isValid;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while validating input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads the CSV template through XlsIO and stores the names found under its "Rounding Off"
        /// headers. These go into the "Rounding Off" entry of inputLedgers, the same key that
        /// ValidationInputLedgers reads.
        /// </summary>
        private void SetInputRoundingOffLedgers()
        {
            try
            {
                // A new list is built on every call, so the stored entry is replaced, not added
                // to.
                List<string> inputRoundingOffLedgers = new List<string>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    //Instantiate the excel application object
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    // The template file is opened into a fresh engine, so Workbooks[0] is that
                    // file.
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorksheet inputSheet = application.Workbooks[0].Worksheets[0];
                    // The check depends on the grid having rows, not the template. With an empty
                    // grid no header is read, and an empty list is still stored below.
                    if (purchaseSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int usedColumnCount = inputSheet.UsedRange.Columns.Count();
                        // The loop runs from 1 through usedColumnCount, so the last used column is
                        // examined too. A null header Value would throw on ToUpper.
                        for (int columnIndex = 1; columnIndex <= usedColumnCount; columnIndex++)
                        {
                            // The match ignores case, and the ledger name is taken from row 2
                            // under each matching header. A template with two "Rounding Off"
                            // headers therefore gives two names.
                            if ("Rounding Off".ToUpper().Equals(inputSheet.Range[1, columnIndex].Value.ToUpper()))
                            {
                                inputRoundingOffLedgers.Add(inputSheet.Range[2, columnIndex].Value);
                            }
                        }

                    }
                    // The entry is set even when no header matched, leaving an empty list under
                    // "Rounding Off".
                    inputLedgers["Rounding Off"] = inputRoundingOffLedgers;
                }
            }
            catch (System.Exception ex)
            {
                // The exception is logged with its details and rethrown to the caller.
                _logger.Error("Exception while setting input rounding off ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Adds a dropdown of sorted rounding-off ledger names to each "Rounding Off" column of the
        /// CSV template. The list comes from a hidden sheet in the same workbook, and the workbook
        /// is saved back to CsvTemplateFilePath.
        /// </summary>
        private void SetRoundingOffDropdownValues()
        {
            try
            {
                // Without a "PurchaseRoundingOffLedgers" entry the method returns before opening
                // the template, so the file is left unchanged.
                if (!ledgersMap.ContainsKey("PurchaseRoundingOffLedgers"))
                {
                    return;
                }

                List<int> columnIndexes = new List<int>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    //Instantiate the excel application object
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet inputSheet = workbook.Worksheets[0];

                    if (purchaseSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int usedColumnCount = inputSheet.UsedRange.Columns.Count();
                        // The upper bound is exclusive. With 12 used columns, columns 1 to 11 are
                        // compared with the header text.
                        for (int columnIndex = 1; columnIndex < usedColumnCount; columnIndex++)
                        {
                            if ("Rounding Off".ToUpper().Equals(inputSheet.Range[1, columnIndex].Value.ToUpper()))
                            {
                                columnIndexes.Add(columnIndex);
                            }
                        }
                    }

                    foreach (int columnIndex in columnIndexes)
                    {
                        // The validation goes on the row just above the first data row. If
                        // actualDataStartRow is 3, that is row 2, the row the other template
                        // method reads ledger names from.
                        IDataValidation validationExpense = inputSheet.Range[actualDataStartRow - 1, columnIndex].DataValidation;

                        // The same sorted name list is rebuilt for every matched column.
                        List<string> results = ledgersMap["PurchaseRoundingOffLedgers"].Select(l => l.Name).ToList();
                        results.Sort();

                        // Add ledger on dropdown referance sheet.
                        if (workbook.Worksheets.Where(w => "PURCHASE_ROUNDING_OFF_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            // The reference sheet is created on first use and reused after that,
                            // including by later saves of the template.
                            workbook.Worksheets.Create("PURCHASE_ROUNDING_OFF_LEDGERS");
                        }

                        IWorksheet resultSheet = workbook.Worksheets["PURCHASE_ROUNDING_OFF_LEDGERS"];
                        // The sheet is cleared before it is rewritten, so names left from an
                        // earlier save do not stay in the list. It is hidden so only the dropdown
                        // shows.
                        resultSheet.Clear();
                        resultSheet.Visibility = WorksheetVisibility.Hidden;
                        // With no ledger names, the sheet is cleared but no dropdown is set on the
                        // column.
                        if (results.Count > 0)
                        {
                            IRange resultRange = resultSheet.Range;
                            int rIndex = 0;
                            foreach (string result in results)
                            {
                                // The pre-increment writes the names from A1 downward. Three names
                                // fill A1:A3, which then makes up the sheet's UsedRange and the
                                // dropdown's source.
                                resultRange[++rIndex, 1].Value = result;
                            }

                            validationExpense.AllowType = ExcelDataType.User;
                            validationExpense.DataRange = resultSheet.UsedRange;
                            // With the error box off, a typed value that is not in the list is
                            // accepted, and the list works only as a prompt.
                            validationExpense.ShowErrorBox = false;
                            validationExpense.IsPromptBoxVisible = true;
                            validationExpense.ShowPromptBox = true;
                            validationExpense.ErrorStyle = ExcelErrorStyle.Warning;

                        }
                    }

                    // SaveAs writes back to the template path whenever ledgersMap has the entry,
                    // even if no column matched. Later reads of the template therefore see the
                    // hidden sheet and the dropdowns.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged with its details and rethrown to the caller.
                _logger.Error("Exception while setting expense dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
