/*
 * Checks the purchase grid shown on the form and prepares rounding-off ledger data in the template
 * workbook at CsvTemplateFilePath. ValidateInputDataAndSetError first finds the required header
 * columns by exact text in row 1 and stores their one-based positions in form fields. It then
 * marks each bad data cell with a note and a repaint, and finally calls ValidationInputLedgers,
 * which compares the grid's supplier names and ledger-column headers against ledgersMap. Both
 * passes collect every problem in one run instead of stopping at the first bad cell. The two
 * rounding-off methods work on the template file rather than the grid: one reads the ledger names
 * under its Rounding Off headers into inputLedgers, and the other writes a hidden list sheet,
 * attaches it as a dropdown and saves the file.
 */
using BusinessEntity;
using BusinessLayer;
using Utility;
using Microsoft.Win32;
using PreProcessorLoader;
using PreProcessorLoader.Interface;
using PreProcessorUploader;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace JaldeTix.Tally.GSTR2B
{
    public partial class Gstr2BPurchaseForm : Form
    {
        /// <summary>
        /// Returns true only when all required headers exist and no cell or ledger check fails.
        /// errorMessage holds the text for the first missing header, or one generic message once
        /// any cell or ledger check fails. ValidationInputLedgers, called at the end, reads
        /// supplierNameColumnIndex, which is set here.
        /// </summary>
        private bool ValidateInputDataAndSetError(out string errorMessage)
        {
            try
            {
                bool success = true;
                errorMessage = string.Empty;
                // Every column position is reset to -1 so that a header found on an earlier run
                // cannot satisfy the missing-column checks below.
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

                // Rejects a sheet whose used rows end before the row just above
                // actualDataStartRow. For example, with actualDataStartRow = 3 the sheet needs at
                // least two used rows.
                if (purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count() < actualDataStartRow - 1)
                {
                    errorMessage = "Purchase sheet is invalid and has does not have column values.";
                    return false;
                }

                // The column count is the width of the first used row. The same width bounds both
                // the header scan and the blank-row test further down.
                int totalCols = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                // Columns[itr] is zero-based while each stored index is itr + 1, which matches the
                // one-based Range[row, col] used later. Matching is exact and case-sensitive, and
                // if a header appears twice the later column wins.
                for (int itr = 0; itr < totalCols; itr++)
                {
                    if ("Supplier_Name".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[itr].DisplayText))
                    {
                        supplierNameColumnIndex = itr + 1;
                    }

                    if ("Status".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[itr].DisplayText))
                    {
                        statusColumnIndex = itr + 1;
                    }

                    if ("StatusComments".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[itr].DisplayText))
                    {
                        statusCommentsColumnIndex = itr + 1;
                    }

                    if ("Narration".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[itr].DisplayText))
                    {
                        narrationColumnIndex = itr + 1;
                    }

                    if ("Invoice_Date".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[itr].DisplayText))
                    {
                        invoiceDateColumnIndex = itr + 1;
                    }

                    if ("Invoice_Number".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[itr].DisplayText))
                    {
                        invoiceNumberColumnIndex = itr + 1;
                    }

                    if ("Place_of_Supply".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[itr].DisplayText))
                    {
                        placeOfSupplyColumnIndex = itr + 1;
                    }

                    if ("Cess".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[itr].DisplayText))
                    {
                        cessColumnIndex = itr + 1;
                    }

                    if ("Total".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[itr].DisplayText))
                    {
                        // The round-off column is taken to be the one just left of Total, whose
                        // one-based position is itr. Example: Total as the tenth header gives itr
                        // 9, so roundOffColumnIndex is 9 and totalColumnIndex is 10.
                        // roundOffColumnIndex therefore stays -1 only when Total is missing.
                        roundOffColumnIndex = itr;
                        totalColumnIndex = itr + 1;
                    }

                    if ("Voucher_Type".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[itr].DisplayText))
                    {
                        purchaseChildVoucherTypeColumnIndex = itr + 1;
                    }
                }

                // Each header check returns at once, so the message names only one column even if
                // several are absent.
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


                // Rows are one-based. The loop runs through the last used row inclusive but stops
                // at the first fully blank row, so data after a gap is not validated.
                int totalRows = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                for (int itr = actualDataStartRow; itr < totalRows + 1; itr++)
                {                   
                    if (purchaseSpreadSheet.ActiveSheet.Range[itr, 1, itr, totalCols].IsBlank)
                    {
                        break;
                    }

                    // Each failed check writes a note on the cell, repaints it, sets the shared
                    // generic message and clears success. None of them stops the loop, so every
                    // bad cell in the sheet is marked in one pass. This first check only tests for
                    // a blank value.
                    if (string.IsNullOrWhiteSpace(purchaseSpreadSheet.ActiveSheet.Range[itr, invoiceDateColumnIndex].DisplayText))
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[itr, invoiceDateColumnIndex].AddComment().Text = "Invoice Date is not at per DD-MMM-YY format.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(itr, invoiceDateColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        success = false;
                    }

                    if (string.IsNullOrWhiteSpace(purchaseSpreadSheet.ActiveSheet.Range[itr, invoiceNumberColumnIndex].DisplayText))
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[itr, invoiceNumberColumnIndex].AddComment().Text = "Kindly provide valid Invoice Number.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(itr, invoiceNumberColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        success = false;
                    }

                    if (string.IsNullOrWhiteSpace(purchaseSpreadSheet.ActiveSheet.Range[itr, supplierNameColumnIndex].DisplayText))
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[itr, supplierNameColumnIndex].AddComment().Text = "Kindly select valid supplier name.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(itr, supplierNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        success = false;
                    }

                    if (string.IsNullOrWhiteSpace(purchaseSpreadSheet.ActiveSheet.Range[itr, purchaseChildVoucherTypeColumnIndex].DisplayText))
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[itr, purchaseChildVoucherTypeColumnIndex].AddComment().Text = "Kindly provide valid voucher type.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(itr, purchaseChildVoucherTypeColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        success = false;
                    }

                    // The membership test runs only for a non-blank value, so a blank voucher type
                    // gets just the one note from the previous check.
                    string purchaseChildVoucherType = purchaseSpreadSheet.ActiveSheet.Range[itr, purchaseChildVoucherTypeColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(purchaseChildVoucherType) && !purchaseChildVoucherTypes.Contains(purchaseChildVoucherType))
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[itr, purchaseChildVoucherTypeColumnIndex].AddComment().Text = "Voucher Type does not exists in tally.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(itr, purchaseChildVoucherTypeColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        success = false;
                    }

                    string status = purchaseSpreadSheet.ActiveSheet.Range[itr, statusColumnIndex].DisplayText;

                    // Only a blank status or the exact text NotStarted passes. Any other value is
                    // marked, including NotStarted in a different case.
                    if (!string.IsNullOrWhiteSpace(status) && !"NotStarted".Equals(status))
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[itr, statusColumnIndex].AddComment().Text = "Status value is incorrect. It should be NotStarted or blank.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(itr, statusColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        success = false;
                    }

                    string total = purchaseSpreadSheet.ActiveSheet.Range[itr, totalColumnIndex].DisplayText;
                    // totalAmount stays 0 when Total is blank or cannot be parsed, so the balance
                    // check below compares the debit sum against 0 for such rows.
                    decimal totalAmount = 0;
                    if (string.IsNullOrWhiteSpace(total))
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[itr, totalColumnIndex].AddComment().Text = "Total value can not be blank.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(itr, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        success = false;
                    }
                    else if (!Decimal.TryParse(total, out totalAmount))
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[itr, totalColumnIndex].AddComment().Text = "Total value is not a valid decimal.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(itr, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        success = false;
                    }

                    decimal totalDebitAmount = 0;
                    // The debit columns are those strictly between Narration and Total, which
                    // includes the round-off column just left of Total. RoundingCellValue supplies
                    // each cell's amount for the sum. A separate TryParse on the displayed text
                    // marks any non-blank cell that is not numeric.
                    for (int col = narrationColumnIndex + 1; col < totalColumnIndex; col++)
                    {
                        decimal decimalValue = RoundingCellValue(itr, col);
                        totalDebitAmount += decimalValue;

                        string val = purchaseSpreadSheet.ActiveSheet.Range[itr, col].DisplayText;
                        if (!string.IsNullOrWhiteSpace(val) && !Decimal.TryParse(val, out _))
                        {
                            purchaseSpreadSheet.ActiveSheet.Range[itr, col].AddComment().Text = "Decimal values are invalid.";
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(itr, col);
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            success = false;
                        }
                    }

                    // Requires an exact match with no tolerance. Example: Total 1180 with debit
                    // cells 1000, 90 and 90 sums to 1180 and passes. A Total of 1180.01 would be
                    // marked, with the computed sum 1180 shown in the note.
                    if (totalAmount - totalDebitAmount != 0)
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[itr, totalColumnIndex].AddComment().Text = string.Format("Total value is not matching. Total debit amount is: {0}", totalDebitAmount.ToString());
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(itr, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        success = false;
                    }
                }
                
                // Ledger checks run even when cell checks failed, so unknown ledgers are marked in
                // the same pass. A failure here sets errorMessage to the same generic text.
                if (!ValidationInputLedgers())
                {
                    errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                    success = false;
                }

                return success;
            }
            catch (Exception exception)
            {
                // The exception is logged and rethrown unchanged, so the caller still receives it.
                _logger.Error("Exception while marking error for invalid input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// Marks supplier cells and ledger header columns whose names are unknown, and returns
        /// false if anything is marked. Names on both sides are upper-cased, so comparisons ignore
        /// case. It reads supplierNameColumnIndex from ValidateInputDataAndSetError and appends to
        /// the invalidInput lists, which it does not clear.
        /// </summary>
        private bool ValidationInputLedgers()
        {
            try
            {
                Dictionary<String, List<String>> inputLedgers = PreProcessorLoader.GetInputLedgers();
                // First throws InvalidOperationException when a category key is missing from the
                // loaded input ledgers. The Rounding Off and ledgersMap indexers below throw
                // KeyNotFoundException in the same case. Any such exception is logged and
                // rethrown.
                List<String> inputPurchaseLedgers = inputLedgers.First(l => "Purchase".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                List<String> inputPurchasePartyNameLedgers = inputLedgers.First(l => "PurchasePartyNameLedgers".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                List<String> inputTaxLedgers = inputLedgers.First(l => "Duties and Taxes".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                List<String> inputExpenseLedgers = inputLedgers.First(l => "Expenses / Income".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();

                List<String> inputRoundingOffLedgers = inputLedgers["Rounding Off"].Select(l => l.ToUpper()).ToList();
                
                List<String> taxLedgers = ledgersMap["TaxLedger"].Select(l => l.Name.ToUpper()).ToList();
                List<String> purchaseLedgers = ledgersMap["PurchaseAndExpenseLedger"].Select(l => l.Name.ToUpper()).ToList();
                List<String> expenseLedgers = ledgersMap["ExpenseLedgers"].Select(l => l.Name.ToUpper()).ToList();
                List<String> purchasePartyNameLedgers = ledgersMap["PurchasePartyNameLedgers"].Select(l => l.Name.ToUpper()).ToList();

                // The purchase comparison list is the union of tax, purchase and expense names. An
                // input purchase ledger therefore counts as known if it matches any of the three.
                purchaseLedgers = taxLedgers.Union(purchaseLedgers).Union(expenseLedgers).ToList();
                List<String> purchaseRoundingOffLedgers = ledgersMap["PurchaseRoundingOffLedgers"].Select(l => l.Name.ToUpper()).ToList();

                // Each Except result here holds the input names missing from the matching known
                // list. These are the names treated as unknown and marked below.
                List<String> validPurchaseLedgers = inputPurchaseLedgers.Except(purchaseLedgers).ToList();

                List<String> validPurchasePartyNameLedgers = inputPurchasePartyNameLedgers.Except(purchasePartyNameLedgers).ToList();

                List<String> validTaxLedgers = inputTaxLedgers.Except(taxLedgers).ToList();

                List<String> validExpenseLedgers = inputExpenseLedgers.Except(expenseLedgers).ToList();

                List<String> validRoundingOffledgers = inputRoundingOffLedgers.Except(purchaseRoundingOffLedgers).ToList();

                Boolean success = true;

                // This pass is bounded by the grid's RowCount rather than the sheet's used range.
                // Like the earlier row loop, it stops at the first fully blank row.
                int totalRows = purchaseSpreadSheet.ActiveGrid.RowCount;
                int totalCols = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                for (int itr = actualDataStartRow; itr <= totalRows; itr++)
                {
                    if (purchaseSpreadSheet.ActiveSheet.Range[itr, 1, itr, totalCols].IsBlank)
                    {
                        break;
                    }

                    string supplierName = purchaseSpreadSheet.ActiveSheet.Range[itr, supplierNameColumnIndex].DisplayText;
                    // The comparison uses the upper-cased name, but the stored name keeps its
                    // original case.
                    if (!String.IsNullOrWhiteSpace(supplierName) && validPurchasePartyNameLedgers.Contains(supplierName.ToUpper()))
                    {
                        invalidInputPurchasePartyNameLedgers.Add(supplierName);
                        purchaseSpreadSheet.ActiveSheet.Range[itr, supplierNameColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(itr, supplierNameColumnIndex);
                        success = false;
                    }
                }

                // Each header is upper-cased and checked separately against the four unknown
                // lists, so one column can be recorded in more than one invalid list.
                for (int itr = 0; itr < totalCols; itr++)
                {
                    string ledgerName = purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[itr].DisplayText.ToUpper();
                    if (validPurchaseLedgers.Contains(ledgerName))
                    {
                        bool allBlank = false;
                        // allBlank is set once any row holds a non-blank value that does not parse
                        // as zero; DBNull converts to an empty string and is skipped. Example: the
                        // values blank, 0 and 0.00 leave the column unmarked, while 12.5 or abc
                        // marks it. An unknown ledger column is therefore reported only when it
                        // actually carries an amount.
                        foreach (DataRow row in ResultDataTable.Rows)
                        {
                            if (row[ledgerName] != null && !String.IsNullOrWhiteSpace(row[ledgerName].ToString()))
                            {
                                if (Decimal.TryParse(row[ledgerName].ToString(), out decimal value))
                                {
                                    if (0M.Equals(value))
                                    {
                                        continue;
                                    }
                                }

                                allBlank = true;
                                break;
                            }
                        }

                        // The note goes on the header cell in row 1, and the upper-cased name is
                        // what gets recorded.
                        if (allBlank)
                        {
                            invalidInputPurchaseLedgers.Add(ledgerName);
                            purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[itr].AddComment().Text = "Ledger does not exists in tally.";
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(1, itr);
                            success = false;
                        }
                    }

                    // The same amount scan as above, applied to unknown expense ledger columns.
                    if (validExpenseLedgers.Contains(ledgerName))
                    {
                        bool allBlank = false;
                        foreach (DataRow row in ResultDataTable.Rows)
                        {
                            if (row[ledgerName] != null && !String.IsNullOrWhiteSpace(row[ledgerName].ToString()))
                            {
                                if (Decimal.TryParse(row[ledgerName].ToString(), out decimal value))
                                {
                                    if (0M.Equals(value))
                                    {
                                        continue;
                                    }
                                }

                                allBlank = true;
                                break;
                            }
                        }

                        if (allBlank)
                        {
                            invalidInputExpenseLedgers.Add(ledgerName);
                            purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[itr].AddComment().Text = "Ledger does not exists in tally.";
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(1, itr);
                            success = false;
                        }
                    }

                    // The same amount scan, applied to unknown tax ledger columns.
                    if (validTaxLedgers.Contains(ledgerName))
                    {
                        bool allBlank = false;
                        foreach (DataRow row in ResultDataTable.Rows)
                        {
                            if (row[ledgerName] != null && !String.IsNullOrWhiteSpace(row[ledgerName].ToString()))
                            {
                                if (Decimal.TryParse(row[ledgerName].ToString(), out decimal value))
                                {
                                    if (0M.Equals(value))
                                    {
                                        continue;
                                    }
                                }

                                allBlank = true;
                                break;
                            }
                        }

                        if (allBlank)
                        {
                            invalidInputTaxLedgers.Add(ledgerName);
                            purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[itr].AddComment().Text = "Ledger does not exists in tally.";
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(1, itr);
                            success = false;
                        }
                    }

                    // The same amount scan, applied to unknown rounding-off ledger columns.
                    if (validRoundingOffledgers.Contains(ledgerName.ToUpper()))
                    {
                        bool allBlank = false;
                        foreach (DataRow row in ResultDataTable.Rows)
                        {
                            if (row[ledgerName] != null && !String.IsNullOrWhiteSpace(row[ledgerName].ToString()))
                            {
                                if (Decimal.TryParse(row[ledgerName].ToString(), out decimal value))
                                {
                                    if (0M.Equals(value))
                                    {
                                        continue;
                                    }
                                }

                                allBlank = true;
                                break;
                            }
                        }

                        if (allBlank)
                        {
                            invalidInputRoundingOffLedgers.Add(ledgerName);
                            purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[itr].AddComment().Text = "Ledger does not exists in tally.";
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(1, itr);
                            success = false;
                        }
                    }
                }

                return success;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while validating input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// Reads the template workbook and collects the row-2 value under each row-1 header equal
        /// to Rounding Off, ignoring case. The list is stored under the Rounding Off key of the
        /// inputLedgers field, adding or replacing that entry. This field is separate from the
        /// local of the same name in ValidationInputLedgers.
        /// </summary>
        private void SetInputRoundingOffLedgers()
        {
            try
            {
                List<String> inputRoundingOffLedgers = new List<String>();
                // The using block disposes the ExcelEngine, releasing the workbook loaded from
                // CsvTemplateFilePath. The file is only read here, never saved.
                using (ExcelEngine ExcelEngine = new ExcelEngine())
                {
                    var app = ExcelEngine.Excel;
                    app.DefaultVersion = ExcelVersion.Excel2016;
                    app.Workbooks.Add(CsvTemplateFilePath);

                    var mainWorkbook = app.Workbooks[0];
                    var mainWorksheet = mainWorkbook.Worksheets[0];

                    int totalCols = mainWorksheet.UsedRange.Columns.Count();

                    // Headers are scanned only when the on-screen grid has rows. Otherwise an
                    // empty list is stored, replacing any earlier rounding-off entries.
                    if (purchaseSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        // Range is one-based, and this loop covers every used column up to and
                        // including totalCols.
                        for (int itr = 1; itr <= totalCols; itr++)
                        {
                            if ("Rounding Off".ToUpper().Equals(mainWorksheet.Range[1, itr].Value.ToUpper()))
                            {
                                inputRoundingOffLedgers.Add(mainWorksheet.Range[2, itr].Value);
                            }
                        }
                    }

                    inputLedgers["Rounding Off"] = inputRoundingOffLedgers;
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting input rounding off ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// Attaches a dropdown of the known purchase rounding-off ledger names to each Rounding Off
        /// column of the template, then saves the template back to its own path. Does nothing when
        /// ledgersMap has no PurchaseRoundingOffLedgers entry.
        /// </summary>
        private void SetRoundingOffDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("PurchaseRoundingOffLedgers"))
                {
                    return;
                }

                List<int> employeeDepartmentIndices = new List<int>();

                using (var engine = new ExcelEngine())
                {
                    var application = engine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);

                    var workBook = application.Workbooks[0];
                    var workSheet = workBook.Worksheets[0];

                    int totalCols = workSheet.UsedRange.Columns.Count();

                    // Columns 1 through totalCols - 1 are scanned, and the header match ignores
                    // case.
                    if (purchaseSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        for (int itr = 1; itr < totalCols; itr++)
                        {
                            if ("Rounding Off".ToUpper().Equals(workSheet.Range[1, itr].Value.ToUpper()))
                            {
                                employeeDepartmentIndices.Add(itr);
                            }
                        }
                    }

                    foreach (int departmentIndex in employeeDepartmentIndices)
                    {
                        // The validation is set on a single cell: the row just above
                        // actualDataStartRow in the matched column.
                        IDataValidation departmentValidations = workSheet.Range[actualDataStartRow - 1, departmentIndex].DataValidation;

                        // Names are sorted so the dropdown lists them in order. The list is
                        // rebuilt for each matched column and gives the same result each time.
                        List<String> departments = ledgersMap["PurchaseRoundingOffLedgers"].Select(l => l.Name).ToList();
                        departments.Sort();

                        // The hidden sheet is created only once, then cleared and refilled on
                        // every pass, so names left from an earlier save are removed.
                        if (workBook.Worksheets.Where(w => "PURCHASE_ROUNDING_OFF_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workBook.Worksheets.Create("PURCHASE_ROUNDING_OFF_LEDGERS");
                        }

                        var roundingOffLedgersWorksheet = workBook.Worksheets["PURCHASE_ROUNDING_OFF_LEDGERS"];
                        roundingOffLedgersWorksheet.Clear();
                        roundingOffLedgersWorksheet.Visibility = Syncfusion.XlsIO.WorksheetVisibility.Hidden;
                        // With no ledger names, the sheet is left empty and the cell's validation
                        // is not changed.
                        if (departments.Count > 0)
                        {
                            var range = roundingOffLedgersWorksheet.Range;
                            int rowNumber = 0;

                            foreach (var department in departments)
                            {
                                // Names go down column A starting at row 1, so UsedRange covers
                                // exactly the written list.
                                range[++rowNumber, 1].Value = department;
                            }

                            // A user list drawn from the hidden sheet. With the error box off, a
                            // typed value outside the list is still accepted, and the prompt box
                            // is shown for the cell.
                            departmentValidations.AllowType = ExcelDataType.User;
                            departmentValidations.DataRange = roundingOffLedgersWorksheet.UsedRange;
                            departmentValidations.ShowErrorBox = false;
                            departmentValidations.IsPromptBoxVisible = true;
                            departmentValidations.ShowPromptBox = true;
                            departmentValidations.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }

                    // The save runs even when no Rounding Off column was found, rewriting the
                    // template file in place.
                    workBook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting expense dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
    }
}
