/*
 * Checks the debit-note spreadsheet on this form before import, marks bad cells, and offers to
 * create ledgers that don't exist yet. PopulateResultDataTableAndValidateData drives the whole
 * run. It clears the invalid-ledger lists, loads the valid ledger sets, and saves the grid to a
 * timestamped CSV. The loader then builds, checks and fills ResultDataTable from that file, and
 * the summary labels are refreshed. ValidateInputDataAndSetError then finds the required header
 * columns, stores their 1-based positions in shared index fields, and attaches a cell comment to
 * every bad value. When ledger names are missing, a ledger-creation form is opened, and its
 * NewLedgerCreated event reloads the ledger lists and dropdowns.
 */
using BusinessEntity;
using BusinessLayer;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.ExceptionHelper;
using PreProcessorLoader.Interface;
using BusinessEntity.Interface;
using JaldeTix.Helper.Interface;

namespace JaldeTix
{
    public partial class DebitNotesForm : Form
    {

        #region Private Methods

        /// <summary>
        /// Collects the ledger names that sit under a "Duties and Taxes" header in the CSV template
        /// and stores them as the valid tax ledgers. The list is rebuilt from scratch on each call.
        /// When the grid has no rows, the key is still set, to an empty list.
        /// </summary>
        private void SetInputTaxLedgers()
        {
            try
            {
                List<string> allInputLedgerName = new List<string>();
                // The engine is disposed by the using block once the names are copied out, so the
                // template workbook exists only for this lookup.
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2013;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    // Reads the template file from CsvTemplateFilePath, not the user's grid; the
                    // grid is only consulted for whether it has rows.
                    IWorksheet copiedInputWorkSheet = application.Workbooks[0].Worksheets[0];

                    if (debitNotesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int inputColumnCount = copiedInputWorkSheet.UsedRange.Columns.Count();

                        for (int column = 1; column < inputColumnCount; column++)
                        {
                            // Both sides are upper-cased, so a header of "duties and taxes" or
                            // "DUTIES AND TAXES" also matches. XlsIO ranges are 1-based, so row 1
                            // is the header row and row 2 holds the ledger name below it.
                            if ("Duties and Taxes".ToUpper().Equals(copiedInputWorkSheet.Range[1, column].Value.ToUpper()))
                            {
                                allInputLedgerName.Add(copiedInputWorkSheet.Range[2, column].Value);
                            }
                        }
                    }
                    // Overwrites any earlier entry, so ledger checks done after this point see
                    // only the names found in this scan.
                    inputLedgers["Duties and Taxes"] = allInputLedgerName;
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting input tax ledgers. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Writes the whole spreadsheet control to the given path. Failures are logged and
        /// rethrown, so the caller aborts the verification run.
        /// </summary>
        private void SaveInputFile(string inputFilePath)
        {
            try
            {
                debitNotesSpreadSheet.SaveAs(inputFilePath);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while saving input sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Removes leading and trailing spaces from the data cells of one named column, for
        /// Supplier_Name, Invoice_Number and DN_Number only. Any other name, or a header that is
        /// not present, leaves the sheet unchanged.
        /// </summary>
        private void TrimColumnValues(string columnName)
        {
            try
            {
                // An empty sheet has no header row to search, so the method returns before
                // indexing row 1.
                if (debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                if (string.IsNullOrWhiteSpace(columnName))
                {
                    return;
                }

                // The width of the header row is used both to scan headers and as the span of the
                // blank-row test below.
                int columnCount = debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int columnIndex = -1;
                for (int column = 0; column < columnCount; column++)
                {
                    // Headers are matched on exact, case-sensitive display text. The break means
                    // the first matching header wins if the name appears twice. The loop index is
                    // 0-based, so a header found at index 4 becomes column 5 for the 1-based Range
                    // calls.
                    if (columnName.Equals("Supplier_Name") && "Supplier_Name".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        columnIndex = column + 1;
                        break;
                    }
                    else if (columnName.Equals("Invoice_Number") && "Invoice_Number".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        columnIndex = column + 1;
                        break;
                    }
                    else if (columnName.Equals("DN_Number") && "DN_Number".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        columnIndex = column + 1;
                        break;
                    }
                }

                if (columnIndex != -1)
                {
                    int rowCount = debitNotesSpreadSheet.ActiveGrid.RowCount;
                    // Walks from the first data row up to and including the grid's RowCount.
                    for (int row = actualDataStartRow; row < rowCount + 1; row++)
                    {
                        // Stops at the first row that is blank across the full header width, so
                        // rows after a gap are not trimmed.
                        if (debitNotesSpreadSheet.ActiveSheet.Range[row, 1, row, columnCount].IsBlank)
                        {
                            break;
                        }
                        else
                        {
                            // The displayed text is written back as the cell value. For example, "
                            // ABC Traders " becomes "ABC Traders", and the cell is then repainted.
                            string value = debitNotesSpreadSheet.ActiveSheet.Range[row, columnIndex].DisplayText;
                            if (value != null)
                            {
                                debitNotesSpreadSheet.ActiveSheet.Range[row, columnIndex].Value = value.Trim();
                                debitNotesSpreadSheet.ActiveGrid.InvalidateCell(row, columnIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is shown but not rethrown, so the caller carries on and saves the
                // sheet even if trimming stopped partway.
                string message = $"Exception while triming inventory name. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Updates the record-count and amount labels from ResultDataTable. When the table is null,
        /// both labels keep their previous text.
        /// </summary>
        private void PopulateSummary()
        {
            try
            {
                if (ResultDataTable != null)
                {
                    lblTotalRecord.Text = $"Total Records: {ResultDataTable.Rows.Count}";
                    decimal totalAmount = 0;
                    string formattedTotalAmount;
                    // Without a "Total" column, the amount stays 0 and is still shown in formatted
                    // form.
                    if (ResultDataTable.Columns.Contains("Total"))
                    {
                        foreach (DataRow row in ResultDataTable.Rows)
                        {
                            // Blank and non-numeric totals are skipped rather than treated as
                            // errors. For example, totals of "100.50", "", "abc" and "20" give
                            // 120.50.
                            if (row["Total"] != null && !string.IsNullOrWhiteSpace(row["Total"].ToString()))
                            {
                                if (decimal.TryParse(row["Total"].ToString(), out decimal total))
                                {
                                    totalAmount += total;
                                }
                            }
                        }
                    }
                    // The decimal sum is formatted by stringUtility.GetLocalCurrencyData before
                    // display.
                    formattedTotalAmount = stringUtility.GetLocalCurrencyData(totalAmount);
                    lblTotalAmount.Text = $"Total Amount: {formattedTotalAmount}";
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating summary. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Runs one full verification and returns true only when the loader accepts the input and
        /// every cell and ledger check passes. showSuccessPopUp marks an explicit verification,
        /// which also trims key columns and shows a success message. A false result means an error
        /// message or the ledger-creation prompt has already been shown. Exceptions are logged and
        /// rethrown.
        /// </summary>
        private bool PopulateResultDataTableAndValidateData(bool showSuccessPopUp)
        {
            try
            {
                ResetRowAndColumnValidationIndex();

                SaveTemplateFile();
                // The lists are emptied before checking, so the counts in the missing-ledger
                // prompt reflect only this run.
                invalidInputPurchasePartyNameLedgers.Clear();
                invalidInputPurchaseLedgers.Clear();
                invalidInputTaxLedgers.Clear();
                invalidInputExpenseLedgers.Clear();
                invalidInputRoundingOffLedgers.Clear();
                SetInputPurchaseLedgers();
                // The valid ledger sets are loaded before the data is checked, because the ledger
                // validation compares against them.
                SetInputTaxLedgers();
                SetInputExpenseLedgers();
                SetInputRoundingOffLedgers();

                string currentExecutableLocation = AppDataFolder;
                string inputFolderPath = Path.Combine(currentExecutableLocation, "Input");
                // Each run writes a new CSV in the Input folder. Its name is the current local
                // time as day, month, year, an underscore, then hours, minutes and seconds.
                string inputFileName = $"{DateTime.Now.ToString("ddMMyyyy_HHmmss")}.csv";
                string inputFilePath = Path.Combine(inputFolderPath, inputFileName);
                SaveInputFile(inputFilePath);
                // Points the shared metadata at the file just written, ahead of SetPreProcessors
                // and the loader calls that follow.
                EntityMetadata.FilePath = inputFilePath;
                SetPreProcessors();
                ResultDataTable = PreProcessorLoader.CreateTableSchema();

                // If the loader rejects the input, the error is shown and the method stops before
                // any data is read or cells are marked.
                if (!PreProcessorLoader.ValidateInput(ResultDataTable, out string errorMessage))
                {
                    ShowErrorMessage(errorMessage, true);
                    return false;
                }

                // Trimming happens only on an explicit verification, after the file was saved, so
                // the file is saved again and the table rebuilt from it, because the loader keeps
                // the rows it read when the table was first built.
                if (showSuccessPopUp)
                {
                    TrimColumnValues("Supplier_Name");
                    TrimColumnValues("Invoice_Number");
                    TrimColumnValues("DN_Number");
                    SaveInputFile(inputFilePath);
                    ResultDataTable = PreProcessorLoader.CreateTableSchema();
                }

                // Fills the table from the saved CSV, which by now holds the trimmed values when
                // trimming ran.
                PreProcessorLoader.ReadData(ResultDataTable, inputFilePath);

                PopulateSummary();
                // Old cell comments are cleared and the grid repainted, so only markers from this
                // run remain.
                debitNotesSpreadSheet.ActiveSheet.Comments.Clear();
                debitNotesSpreadSheet.ActiveGrid.Invalidate();
                if (!ValidateInputDataAndSetError(out errorMessage))
                {
                    // The prompt appears when any of the supplier, purchase, expense or tax lists
                    // is non-empty. Otherwise the generic error below is shown.
                    if (invalidInputPurchasePartyNameLedgers != null && invalidInputPurchasePartyNameLedgers.Count() > 0 ||
                       (invalidInputPurchaseLedgers != null && invalidInputPurchaseLedgers.Count() > 0 ||
                       (invalidInputExpenseLedgers != null && invalidInputExpenseLedgers.Count() > 0 ||
                        invalidInputTaxLedgers != null && invalidInputTaxLedgers.Count() > 0)))
                    {
                        // Only supplier names are de-duplicated, so the supplier count in the
                        // message counts each name once.
                        invalidInputPurchasePartyNameLedgers = invalidInputPurchasePartyNameLedgers.Distinct().ToList();
                        if (MessageBox.Show($"{invalidInputPurchasePartyNameLedgers.Count} supplier(s) name, {invalidInputTaxLedgers.Count} tax(es) name, {invalidInputPurchaseLedgers.Count} purchase ledgers and {invalidInputExpenseLedgers.Count} expense ledgers are not available in Tally. Do you want to create it?", "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            Dictionary<string, string> supplierGstInSheetMap = PopulateSupplierGstInMapFromSheet();
                            // Each missing supplier becomes a Sundry Creditors ledger. Its GSTIN
                            // comes from the sheet map when the name is a key, and is empty
                            // otherwise.
                            List<LedgerCreation> invalidInputLedgerCreations = invalidInputPurchasePartyNameLedgers
                                .Select(l => new LedgerCreation { Name = l, Parent = "Sundry Creditors", PartyGSTIN = supplierGstInSheetMap != null && supplierGstInSheetMap.ContainsKey(l) ? supplierGstInSheetMap[l] : string.Empty }).ToList();
                            // Union appends the purchase, expense and tax ledgers with their own
                            // parent groups. It drops any entry that LedgerCreation equality
                            // treats as equal to one already in the list.
                            invalidInputLedgerCreations = invalidInputLedgerCreations.Union(invalidInputPurchaseLedgers.Select(l => new LedgerCreation { Name = l, Parent = "Purchase Accounts" })).ToList();
                            invalidInputLedgerCreations = invalidInputLedgerCreations.Union(invalidInputExpenseLedgers.Select(l => new LedgerCreation { Name = l, Parent = "Direct Expenses" })).ToList();
                            invalidInputLedgerCreations = invalidInputLedgerCreations.Union(invalidInputTaxLedgers.Select(l => new LedgerCreation { Name = l, Parent = "Duties and Taxes" })).ToList();
                            // The form is opened modelessly and the method returns false at once.
                            // The NewLedgerCreated handler refreshes the ledger data once the user
                            // has created ledgers.
                            CreateNewLedgerForm form = new CreateNewLedgerForm(uiHelper, EntityMetadata, invalidInputLedgerCreations);
                            form.NewLedgerCreated += CreatePurchasePartyNameLedgersForm_NewLedgerCreated;
                            form.Show();
                            return false;
                        }
                    }

                    // Reached when the user declines creating ledgers, or when only cell-level
                    // errors were found.
                    ShowErrorMessage(errorMessage, true);
                    return false;
                }

                if (showSuccessPopUp)
                {
                    this.ShowSuccessMessage("Verification process is completed successfully. No Error found.");
                }

                return true;
            }
            catch (BlankColumnNameException bcex)
            {
                // The two column exceptions are logged with their own messages and rethrown
                // unchanged, so callers can still tell them apart by type.
                string message = $"Blank column exist in input data table. Exception: {ExceptionUtility.GetExceptionDetail(bcex)}";
                _logger.Error(message);
                throw;
            }
            catch (DuplicateColumnException dcex)
            {
                string message = $"Duplicate column exist in input data table. Exception: {ExceptionUtility.GetExceptionDetail(dcex)}";
                _logger.Error(message);
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating the result datatable. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Finds the required header columns, then checks every data row, adding a cell comment and
        /// repainting each bad cell. The loop keeps going after a failure, so all problems are
        /// marked in one pass. It returns false when any check fails; errorMessage then holds
        /// either the first missing column or a generic verification-failed text.
        /// </summary>
        private bool ValidateInputDataAndSetError(out string errorMessage)
        {
            try
            {
                bool isNoError = true;
                errorMessage = string.Empty;
                // Every index is reset to -1 so that positions from an earlier sheet layout cannot
                // survive; -1 means the column was not found.
                supplierNameColumnIndex = -1;
                supplierGstInColumnIndex = -1;
                statusColumnIndex = -1;
                statusCommentsColumnIndex = -1;
                totalColumnIndex = -1;
                narrationColumnIndex = -1;
                roundOffColumnIndex = -1;
                invoiceDateColumnIndex = -1;
                dnDateColumnIndex = -1;
                invoiceNumberColumnIndex = -1;
                dnNumberColumnIndex = -1;
                debitChildVoucherTypeColumnIndex = -1;
                natureOfReturnColumnIndex = -1;
                placeOfSupplyColumnIndex = -1;

                // Rejects a sheet whose used rows stop before the header area. For example, with
                // actualDataStartRow at 3, fewer than 2 used rows fails.
                if (debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() < actualDataStartRow - 1)
                {
                    errorMessage = "Purchase sheet is invalid and has does not have column values.";
                    return false;
                }

                // The header-row width is also the span of the blank-row test in the row loop.
                int columnCount = debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int column = 0; column < columnCount; column++)
                {
                    // Headers match on exact, case-sensitive text. There is no break, so when a
                    // header repeats, its last occurrence sets the index.
                    if ("Supplier_Name".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        supplierNameColumnIndex = column + 1;
                    }
                    else if ("Supplier_GSTIN".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        supplierGstInColumnIndex = column + 1;
                    }
                    else if ("Status".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        statusColumnIndex = column + 1;
                    }
                    else if ("StatusComments".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        statusCommentsColumnIndex = column + 1;
                    }
                    else if ("Narration".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        narrationColumnIndex = column + 1;
                    }
                    else if ("Invoice_Date".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        invoiceDateColumnIndex = column + 1;
                    }
                    else if ("DN_Date".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        dnDateColumnIndex = column + 1;
                    }
                    else if ("Invoice_Number".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        invoiceNumberColumnIndex = column + 1;
                    }
                    else if ("DN_Number".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        dnNumberColumnIndex = column + 1;
                    }
                    else if ("Total".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        // roundOffColumnIndex gets the 1-based index of the column just left of
                        // Total. For example, Total at loop index 7 gives totalColumnIndex 8 and
                        // roundOffColumnIndex 7.
                        roundOffColumnIndex = column;
                        totalColumnIndex = column + 1;
                    }
                    else if ("Voucher_Type".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        debitChildVoucherTypeColumnIndex = column + 1;
                    }
                    else if ("Nature_of_Return".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        natureOfReturnColumnIndex = column + 1;
                    }else if ("Place_of_Supply".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[column].DisplayText))
                    {
                        placeOfSupplyColumnIndex = column + 1;
                    }
                }

                // The required columns are checked in a fixed order, and only the first missing
                // one is reported. Supplier_GSTIN is located but not required.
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

                if (dnDateColumnIndex == -1)
                {
                    errorMessage = "DN_Date column does not exists.";
                    return false;
                }

                if (invoiceNumberColumnIndex == -1)
                {
                    errorMessage = "Invoice_Number column does not exists";
                    return false;
                }

                if (dnNumberColumnIndex == -1)
                {
                    errorMessage = "DN_Number column does not exists";
                    return false;
                }

                if (debitChildVoucherTypeColumnIndex == -1)
                {
                    errorMessage = "Voucher_Type column does not exists.";
                    return false;
                }
                
                if (natureOfReturnColumnIndex == -1)
                {
                    errorMessage = "Nature_of_Return column does not exists.";
                    return false;
                }

                if (placeOfSupplyColumnIndex == -1)
                {
                    errorMessage = "Place_of_Supply column does not exists.";
                    return false;
                }

                // The row range comes from the sheet's used range here, rather than the grid
                // RowCount used when trimming.
                int rowCount = debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                for (int row = actualDataStartRow; row < rowCount + 1; row++)
                {
                    // The first row blank across the header width ends the check, so rows after a
                    // gap are not validated.
                    if (debitNotesSpreadSheet.ActiveSheet.Range[row, 1, row, columnCount].IsBlank)
                    {
                        break;
                    }

                    // The date and number checks only test for blank text; any non-blank text
                    // passes them.
                    if (string.IsNullOrWhiteSpace(debitNotesSpreadSheet.ActiveSheet.Range[row, invoiceDateColumnIndex].DisplayText))
                    {
                        ITextBox comment = debitNotesSpreadSheet.ActiveSheet.Range[row, invoiceDateColumnIndex].AddComment();
                        comment.Text = $"Invoice Date is not at per DD-MMM-YY format.";
                        debitNotesSpreadSheet.ActiveGrid.InvalidateCell(row, invoiceDateColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isNoError = false;
                    }

                    if (string.IsNullOrWhiteSpace(debitNotesSpreadSheet.ActiveSheet.Range[row, dnDateColumnIndex].DisplayText))
                    {
                        ITextBox comment = debitNotesSpreadSheet.ActiveSheet.Range[row, dnDateColumnIndex].AddComment();
                        comment.Text = $"DN Date is not at per DD-MMM-YY format.";
                        debitNotesSpreadSheet.ActiveGrid.InvalidateCell(row, dnDateColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isNoError = false;
                    }

                    if (string.IsNullOrWhiteSpace(debitNotesSpreadSheet.ActiveSheet.Range[row, invoiceNumberColumnIndex].DisplayText))
                    {
                        ITextBox comment = debitNotesSpreadSheet.ActiveSheet.Range[row, invoiceNumberColumnIndex].AddComment();
                        comment.Text = $"Kindly provide valid Invoice Number.";
                        debitNotesSpreadSheet.ActiveGrid.InvalidateCell(row, invoiceNumberColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isNoError = false;
                    }

                    if (string.IsNullOrWhiteSpace(debitNotesSpreadSheet.ActiveSheet.Range[row, dnNumberColumnIndex].DisplayText))
                    {
                        ITextBox comment = debitNotesSpreadSheet.ActiveSheet.Range[row, dnNumberColumnIndex].AddComment();
                        comment.Text = $"Kindly provide valid DN Number.";
                        debitNotesSpreadSheet.ActiveGrid.InvalidateCell(row, dnNumberColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isNoError = false;
                    }

                    if (string.IsNullOrWhiteSpace(debitNotesSpreadSheet.ActiveSheet.Range[row, supplierNameColumnIndex].DisplayText))
                    {
                        ITextBox comment = debitNotesSpreadSheet.ActiveSheet.Range[row, supplierNameColumnIndex].AddComment();
                        comment.Text = $"Kindly select valid supplier name.";
                        debitNotesSpreadSheet.ActiveGrid.InvalidateCell(row, supplierNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isNoError = false;
                    }


                    if (string.IsNullOrWhiteSpace(debitNotesSpreadSheet.ActiveSheet.Range[row, natureOfReturnColumnIndex].DisplayText))
                    {
                        ITextBox comment = debitNotesSpreadSheet.ActiveSheet.Range[row, natureOfReturnColumnIndex].AddComment();
                        comment.Text = $"Kindly select valid Nature Of Return.";
                        debitNotesSpreadSheet.ActiveGrid.InvalidateCell(row, natureOfReturnColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isNoError = false;
                    }


                    if (string.IsNullOrWhiteSpace(debitNotesSpreadSheet.ActiveSheet.Range[row, debitChildVoucherTypeColumnIndex].DisplayText))
                    {
                        ITextBox comment = debitNotesSpreadSheet.ActiveSheet.Range[row, debitChildVoucherTypeColumnIndex].AddComment();
                        comment.Text = $"Kindly provide valid voucher type.";
                        debitNotesSpreadSheet.ActiveGrid.InvalidateCell(row, debitChildVoucherTypeColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isNoError = false;
                    }

                    // A non-blank voucher type must also appear in debitNotesChildVoucherTypes. A
                    // blank one gets only the comment above.
                    string childVoucherType = debitNotesSpreadSheet.ActiveSheet.Range[row, debitChildVoucherTypeColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(childVoucherType) && !debitNotesChildVoucherTypes.Contains(childVoucherType))
                    {
                        ITextBox comment = debitNotesSpreadSheet.ActiveSheet.Range[row, debitChildVoucherTypeColumnIndex].AddComment();
                        comment.Text = $"Voucher Type does not exists in tally.";
                        debitNotesSpreadSheet.ActiveGrid.InvalidateCell(row, debitChildVoucherTypeColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isNoError = false;
                    }

                    string status = debitNotesSpreadSheet.ActiveSheet.Range[row, statusColumnIndex].DisplayText;
                    // Status must be blank or exactly "NotStarted", compared case-sensitively.
                    if (!string.IsNullOrWhiteSpace(status) && !"NotStarted".Equals(status))
                    {
                        ITextBox comment = debitNotesSpreadSheet.ActiveSheet.Range[row, statusColumnIndex].AddComment();
                        comment.Text = $"Status value is incorrect. It should be NotStarted or blank.";
                        debitNotesSpreadSheet.ActiveGrid.InvalidateCell(row, statusColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isNoError = false;
                    }

                    string total = debitNotesSpreadSheet.ActiveSheet.Range[row, totalColumnIndex].DisplayText;
                    // totalValue stays 0 when Total is blank or unparseable, so the sum check
                    // below can add a second comment to the same cell.
                    decimal totalValue = 0;
                    if (string.IsNullOrWhiteSpace(total))
                    {
                        ITextBox comment = debitNotesSpreadSheet.ActiveSheet.Range[row, totalColumnIndex].AddComment();
                        comment.Text = $"Total value can not be blank.";
                        debitNotesSpreadSheet.ActiveGrid.InvalidateCell(row, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isNoError = false;
                    }
                    else if (!decimal.TryParse(total, out totalValue))
                    {
                        ITextBox comment = debitNotesSpreadSheet.ActiveSheet.Range[row, totalColumnIndex].AddComment();
                        comment.Text = $"Total value is not a valid decimal.";
                        debitNotesSpreadSheet.ActiveGrid.InvalidateCell(row, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isNoError = false;
                    }

                    decimal totalAmount = 0;
                    // Sums the amount columns strictly between Narration and Total, which includes
                    // the round-off column just left of Total. For example, Narration at 3 and
                    // Total at 8 sums columns 4 to 7. Each non-blank, non-numeric cell in that
                    // span is flagged.
                    for (int column = narrationColumnIndex + 1; column < totalColumnIndex; column++)
                    {
                        decimal value = RoundingCellValue(row, column);
                        totalAmount += value;

                        string creditAmount = debitNotesSpreadSheet.ActiveSheet.Range[row, column].DisplayText;
                        if (!string.IsNullOrWhiteSpace(creditAmount) && !decimal.TryParse(creditAmount, out decimal value2))
                        {
                            ITextBox comment = debitNotesSpreadSheet.ActiveSheet.Range[row, column].AddComment();
                            comment.Text = $"Decimal values are invalid.";
                            debitNotesSpreadSheet.ActiveGrid.InvalidateCell(row, column);
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            isNoError = false;
                        }
                    }

                    // The comparison is exact. For example, if RoundingCellValue returns 1000, 90,
                    // 90 and 0.4, the sum is 1180.4. A Total of 1180 is then flagged with "Total
                    // debit amount is: 1180.4".
                    if ((totalValue - totalAmount) != 0)
                    {
                        ITextBox comment = debitNotesSpreadSheet.ActiveSheet.Range[row, totalColumnIndex].AddComment();
                        comment.Text = $"Total value is not matching. Total debit amount is: {totalAmount.ToString()}";
                        debitNotesSpreadSheet.ActiveGrid.InvalidateCell(row, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        isNoError = false;
                    }
                }

                // The ledger-name check runs once after all rows, even when row errors were
                // already found.
                if (!ValidationInputLedgers())
                {
                    errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                    isNoError = false;
                }

                return isNoError;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while marking error for invalid input ledgers. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Runs after the ledger-creation form reports new ledgers. Each ledgersMap entry is
        /// reloaded only when its key is already present, using a fresh LedgerBL. The dropdowns and
        /// highlighting are then rebuilt so the new names become selectable.
        /// </summary>
        private void CreatePurchasePartyNameLedgersForm_NewLedgerCreated(object sender, EventArgs e)
        {
            try
            {
                if (ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    this.ledgersMap["PurchasePartyNameLedgers"] = ledgerBL.GetPurchaseLedgerForPartyName();
                }

                if (ledgersMap.ContainsKey("PurchaseLedger"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    this.ledgersMap["PurchaseLedger"] = ledgerBL.GetPurchaseLedgerNames();
                }

                if (ledgersMap.ContainsKey("PurchaseAndExpenseLedger"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    this.ledgersMap["PurchaseAndExpenseLedger"] = ledgerBL.GetAllPurchaseLedgerNames();
                }

                if (ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    this.ledgersMap["ExpenseLedgers"] = ledgerBL.GetAllExpenseLedgers();
                }

                if (ledgersMap.ContainsKey("TaxLedger"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    this.ledgersMap["TaxLedger"] = ledgerBL.GetAllTaxesLedgers();
                }

                SetSupplierNameDropdownValues();
                SetPurchaseLedgerNameDropdownValues();
                SetTaxDropdownValues();
                SetExpenseDropdownValues();
                HighlightMissingSupplierNames();
                // Re-marks the sheet against the refreshed ledger lists. Its result is not used,
                // and no full verification is rerun here.
                ValidationInputLedgers();
            }
            catch (Exception ex)
            {
                // The error is logged and rethrown out of the event handler.
                _logger.Error($"Exception while reloading purchase party name ledgers after creating new ledgers successfully. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        #endregion
    }
}
