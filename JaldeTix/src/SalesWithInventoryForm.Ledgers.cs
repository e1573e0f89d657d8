/*
 * Checks a sales-with-inventory spreadsheet against ledger name lists cached in the shared
 * ledgersMap, and prepares both the live sheet and its template file for data entry.
 * PopulateRequiredLedgers fills ledgersMap once per key, and ClearRequiredLedgers drops those keys
 * so the next populate reloads them. The new-ledger event handler reloads the keys already present
 * and then refreshes dropdowns and highlights. ValidationInputLedgers checks customer and sales
 * ledger cells row by row, and tax, expense and rounding-off header columns, against those lists,
 * marking each miss with a cell comment. The dropdown methods write sorted names into a hidden
 * sheet of the template workbook and point a column's list validation at it, while
 * SetDataTypeOnSheet attaches decimal validation to the amount columns of the live grid.
 */
using TorbeZaWebClient;
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessLayer;
using PreProcessorLoader.Interface;
using PreProcessorUploader;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator.Interface;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace JaldeTix
{
    public partial class SalesWithInventoryForm : Form
    {
        #region Variables
        #endregion

        #region Ledger Validation Methods
        /// <summary>
        /// Returns false when any row or header check fails, and true otherwise, including when the
        /// sheet has no used rows. PopulateRequiredLedgers must run first, because every ledgersMap
        /// key read here is looked up with the indexer, which throws KeyNotFoundException when a
        /// key is absent. SetPreProcessors must also run first, since PreProcessorLoader supplies
        /// the input ledger names. Failures are appended to the invalid-ledger lists held on the
        /// form rather than returned.
        /// </summary>
        private bool ValidationInputLedgers()
        {
            try
            {
                Dictionary<string, List<string>> inputLedgers = PreProcessorLoader.GetInputLedgers();
                // Both sides of every comparison are upper-cased, so the comparisons ignore case:
                // an input name "cgst" matches a known ledger "CGST".
                List<string> inputTaxLedgers = inputLedgers["TaxLedger"].Select(t => t.ToUpper()).ToList();
                List<string> inputExpenseLedgers = inputLedgers["ExpenseLedger"].Select(l => l.ToUpper()).ToList();
                List<string> inputRoundOfLedgers = inputLedgers["RoundOffLedger"].Select(l => l.ToUpper()).ToList();

                //Compare Ledgers to check whether if that exists in tally or not                
                List<string> ledgerTaxLedgers = ledgersMap["TaxLedger"].Select(l => l.Name.ToUpper()).ToList();
                List<string> salesExpenseLedgers = ledgersMap["SalesAndExpenseLedger"].Select(l => l.Name.ToUpper()).ToList();
                List<string> salesPartyNameLedgers = ledgersMap["SalesPartyNameLedgers"].Select(l => l.Name.ToUpper()).ToList();
                List<string> expenseLedgers = ledgersMap["ExpenseLedgers"].Select(l => l.Name.ToUpper()).ToList();
                List<string> salesRoundingOff = ledgersMap["SalesRoundingOffLedgers"].Select(l => l.Name.ToUpper()).ToList();

                // Except keeps the input names that have no match in the corresponding known list,
                // and it also drops repeats. For example, inputs {CGST, SGST, CGST} against known
                // {CGST} give {SGST}.
                List<string> missingInputTaxLedgers = inputTaxLedgers.Except(ledgerTaxLedgers).ToList();
                List<string> missingInputExpenseLedgers = inputExpenseLedgers.Except(expenseLedgers).ToList();
                List<string> missingInputRoundingOffLedgers = inputRoundOfLedgers.Except(salesRoundingOff).ToList();

                bool success = true;

                // The grid's row count is the inclusive upper bound of the row scan below.
                int rowCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                // An empty sheet counts as valid: the method returns true without touching the
                // invalid-ledger lists.
                if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return success;
                }
                // The column count comes from the first used row, which holds the headers.
                int columns = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                // Rows are scanned from actualDataStartRow. The first row whose cells are all
                // blank ends the scan, so rows after a gap are not checked.
                for (int row = actualDataStartRow; row <= rowCount; row++)
                {
                    if (salesWithInventorySpreadSheet.ActiveSheet.Range[row, 1, row, columns].IsBlank)
                    {
                        break;
                    }

                    #region Verify Sales Party Ledgers
                    // DisplayText is the formatted text shown in the cell. That text, not the
                    // underlying value, is compared.
                    string ledgerName = salesWithInventorySpreadSheet.ActiveSheet.Range[row, customerNameColumnIndex].DisplayText;

                    // Blank or whitespace-only names are skipped rather than flagged. Only a
                    // non-empty name that is missing from the party-name list fails.
                    if (!string.IsNullOrWhiteSpace(ledgerName) && !salesPartyNameLedgers.Contains(ledgerName.ToUpper()))
                    {
                        // The name is recorded as typed. Repeats across rows are collapsed after
                        // the loop.
                        invalidSalesPartyNameLedgers.Add(ledgerName);
                        //Set indicator
                        salesWithInventorySpreadSheet.ActiveSheet.Range[row, customerNameColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                        // The grid redraws the cell so that the new comment indicator becomes
                        // visible.
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, customerNameColumnIndex);

                        // The loop keeps going after a failure, so every bad cell is marked in a
                        // single pass.
                        success = false;
                    }
                    #endregion

                    #region Verify Sales Ledgers
                    // Sales ledger names are checked against the SalesAndExpenseLedger list, not
                    // against the SalesLedger list that feeds the dropdown.
                    string salesLedgerName = salesWithInventorySpreadSheet.ActiveSheet.Range[row, salesLedgerNameColumnIndex].DisplayText;

                    if (!string.IsNullOrWhiteSpace(salesLedgerName) && !salesExpenseLedgers.Contains(salesLedgerName.ToUpper()))
                    {
                        invalidSalesLedgers.Add(salesLedgerName);
                        //Set indicator
                        salesWithInventorySpreadSheet.ActiveSheet.Range[row, salesLedgerNameColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                        salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(row, salesLedgerNameColumnIndex);

                        success = false;
                    }
                    #endregion
                }

                //Remove duplicate ledger names
                invalidSalesPartyNameLedgers = invalidSalesPartyNameLedgers.Distinct().ToList();
                // Distinct compares strings exactly, so two names that differ only in case both
                // remain in the list.
                invalidSalesLedgers = invalidSalesLedgers.Distinct().ToList();

                #region Verify Tax Ledgers
                // Each header cell is tested against the three missing-ledger lists. A header that
                // names an input ledger with no matching known ledger is a candidate for flagging.
                for (int i = 0; i < columns; i++)
                {
                    // The header text is also used as the column name in ResultDataTable, so that
                    // table must contain a column with exactly this name.
                    string columnName = salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText;

                    //Verify Input Expense Ledgers
                    if (missingInputExpenseLedgers.Contains(columnName.ToUpper()))
                    {
                        // A candidate column is flagged only when it holds real data, meaning a
                        // cell that is non-blank and not a decimal zero. DBNull converts to an
                        // empty string and counts as blank. For example, cells "", "0" and "0.00"
                        // leave the column unflagged, while "12.5" or "abc" flags it.
                        bool isColumnDataExists = false;
                        foreach (DataRow dr in ResultDataTable.Rows)
                        {
                            if (dr[columnName] != null && !string.IsNullOrWhiteSpace(dr[columnName].ToString()))
                            {
                                decimal value;
                                // TryParse uses the current culture. Text that does not parse
                                // counts as data and is not treated as zero.
                                bool validDecimalValue = decimal.TryParse(dr[columnName].ToString(), out value);

                                if (validDecimalValue)
                                {
                                    decimal expectedValue = 0.0M;
                                    // Decimal equality compares values, so 0.00 equals 0.0M and
                                    // the row is skipped.
                                    if (expectedValue.Equals(value))
                                    {
                                        // A zero value moves on to the next row instead of marking
                                        // the column as used.
                                        continue;
                                    }
                                }

                                // The first non-zero or non-numeric value is enough to flag the
                                // column, so the rest of the rows are not read.
                                isColumnDataExists = true;
                                break;
                            }
                        }

                        if (isColumnDataExists)
                        {
                            // The header text is recorded as it is displayed, and its cell is
                            // marked with a comment.
                            invalidInputExpenseLedgers.Add(columnName);

                            //Set indicator
                            salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].AddComment().Text = "Ledger does not exists in tally.";
                            salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(1, i);

                            success = false;
                        }
                    }

                    //Verify Input Tax Ledgers
                    if (missingInputTaxLedgers.Contains(columnName.ToUpper()))
                    {
                        // This applies the same non-zero-data rule as the expense check, here
                        // against tax ledgers that are missing from the TaxLedger list.
                        bool isColumnDataExists = false;
                        foreach (DataRow dr in ResultDataTable.Rows)
                        {
                            if (dr[columnName] != null && !string.IsNullOrWhiteSpace(dr[columnName].ToString()))
                            {
                                decimal value;
                                bool validDecimalValue = decimal.TryParse(dr[columnName].ToString(), out value);

                                if (validDecimalValue)
                                {
                                    decimal expectedValue = 0.0M;
                                    if (expectedValue.Equals(value))
                                    {
                                        continue;
                                    }
                                }

                                isColumnDataExists = true;
                                break;
                            }
                        }

                        if (isColumnDataExists)
                        {
                            invalidInputTaxLedgers.Add(columnName);

                            //Set indicator
                            salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].AddComment().Text = "Ledger does not exists in tally.";
                            salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(1, i);


                            success = false;
                        }
                    }

                    //Verify Input Rounding off ledgers
                    if (missingInputRoundingOffLedgers.Contains(columnName.ToUpper()))
                    {
                        // This applies the same non-zero-data rule again, here against
                        // rounding-off ledgers that are missing from the SalesRoundingOffLedgers
                        // list.
                        bool isColumnDataExists = false;
                        foreach (DataRow dr in ResultDataTable.Rows)
                        {
                            if (dr[columnName] != null && !string.IsNullOrWhiteSpace(dr[columnName].ToString()))
                            {
                                decimal value;
                                bool validDecimalValue = decimal.TryParse(dr[columnName].ToString(), out value);

                                if (validDecimalValue)
                                {
                                    decimal expectedValue = 0.0M;
                                    if (expectedValue.Equals(value))
                                    {
                                        continue;
                                    }
                                }

                                isColumnDataExists = true;
                                break;
                            }
                        }

                        if (isColumnDataExists)
                        {
                            invalidInputRoundingOffLedgers.Add(columnName);

                            //Set indicator
                            salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].AddComment().Text = "Ledger does not exists in tally.";
                            salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(1, i);

                            success = false;
                        }
                    }
                }

                #endregion Verify Tax Ledgers

                missingInputTaxLedgers = missingInputTaxLedgers.Distinct().ToList();

                // The result is true only if no party, sales, expense, tax or rounding-off check
                // set success to false.
                return success;
            }
            catch (Exception ex)
            {
                // Every method in this file logs the full exception details and then rethrows with
                // a bare throw, which keeps the original stack trace for the caller.
                _logger.Error("Exception while validating input ledgers. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Replaces the loader, uploader and validator with new instances. The loader receives the
        /// current EntityMetadata and inputLedgers, so this must run after those are set and before
        /// ValidationInputLedgers reads the input ledger names.
        /// </summary>
        private void SetPreProcessors()
        {
            try
            {
                //Pre processor uploader
                PreProcessorLoader = new PreProcessorLoader.SalesWithInventoryPreProcessorLoader(EntityMetadata, inputLedgers);
                PreProcessorUploader = new PreProcessorUploader.SalesWithInventoryPreProcessorUploader(EntityMetadata);
                Validator = new PreProcessorUploader.Validator.SalesWithInventoryValidator();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting pre processors. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns the first company whose CompanyName equals companyName exactly, with
        /// case-sensitive matching, or null when none matches. The companies list must already be
        /// loaded, for example by GetCompanyList, and companyName must not be null, because Equals
        /// is called on it.
        /// </summary>
        private CompanyMaster GetCompanyMaster(string companyName)
        {
            try
            {
                return companies.FirstOrDefault(c => companyName.Equals(c.CompanyName));
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while getting company name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                throw;
            }
        }

        /// <summary>
        /// Loads companies lazily and caches them in the shared field. An empty result is treated
        /// the same as not loaded, so it triggers another load on the next call.
        /// </summary>
        private List<CompanyMaster> GetCompanyList()
        {
            try
            {
                if (companies == null || companies.Count == 0)
                {
                    ICompanyBL companyBL = new CompanyBL();
                    companies = companyBL.GetAllCompanies();
                }
                return companies;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting copany list. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Displays an error message dialog.
        /// </summary>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                // The caller's message is shown only when showDetailException is true. Otherwise a
                // fixed generic message replaces it.
                if (showDetailException)
                {
                    MessageBox.Show(message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while showing error message dialog. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Removes the six ledger keys so that the next PopulateRequiredLedgers call fetches fresh
        /// lists. Keys that are already absent are ignored.
        /// </summary>
        private void ClearRequiredLedgers()
        {
            try
            {
                if (ledgersMap.ContainsKey("TaxLedger"))
                {
                    ledgersMap.Remove("TaxLedger");
                }

                if (ledgersMap.ContainsKey("SalesLedger"))
                {
                    ledgersMap.Remove("SalesLedger");
                }

                if (ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    ledgersMap.Remove("SalesPartyNameLedgers");
                }

                if (ledgersMap.ContainsKey("SalesAndExpenseLedger"))
                {
                    ledgersMap.Remove("SalesAndExpenseLedger");
                }

                if (ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ledgersMap.Remove("ExpenseLedgers");
                }

                if (ledgersMap.ContainsKey("SalesRoundingOffLedgers"))
                {
                    ledgersMap.Remove("SalesRoundingOffLedgers");
                }

            }
            catch (Exception ex)
            {
                _logger.Error("Exception while clearing required ledgers. Exception " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void PopulateRequiredLedgers()
        {
            try
            {
                // A single ledger business object serves every fetch. Each fetch happens only when
                // its key is absent, so repeated calls cost nothing until ClearRequiredLedgers
                // runs.
                ILedgerBL bl = new LedgerBL();
                if (!ledgersMap.ContainsKey("TaxLedger"))
                {
                    // These key strings must match the ones read by ValidationInputLedgers, the
                    // dropdown methods and the new-ledger handler.
                    ledgersMap["TaxLedger"] = bl.GetAllTaxesLedgers();
                }

                if (!ledgersMap.ContainsKey("SalesLedger"))
                {
                    ledgersMap["SalesLedger"] = bl.GetSalesLedgerNames();
                }

                if (!ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    ledgersMap["SalesPartyNameLedgers"] = bl.GetSalesLedgerForPartyName();
                }

                if (!ledgersMap.ContainsKey("SalesAndExpenseLedger"))
                {
                    ledgersMap["SalesAndExpenseLedger"] = bl.GetAllSalesLedgerNames();
                }

                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ledgersMap["ExpenseLedgers"] = bl.GetAllExpenseLedgers();
                }

                if (!ledgersMap.ContainsKey("SalesRoundingOffLedgers"))
                {
                    ledgersMap["SalesRoundingOffLedgers"] = bl.GetRoundingOffLedgerNames();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating party names. Exception " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Adds a dropdown of sales ledger names to the Sales_Ledger_Name column of the template
        /// file at CsvTemplateFilePath and saves the file back to the same path. It reads
        /// ledgersMap["SalesLedger"], so PopulateRequiredLedgers must have run. The dropdown covers
        /// rows actualDataStartRow through the live grid's row count.
        /// </summary>
        void SetSalesLedgerNameDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    // Sets the default version used when the workbook is saved.
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    // Loads the template file into a new workbook. The first worksheet is the one
                    // that receives the validation.
                    application.Workbooks.Add(CsvTemplateFilePath);

                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    int actualDataStartRow = this.actualDataStartRow;
                    int rowCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;

                    int colIndex = -1;
                    // The row count comes from the live grid, not from the template, so the
                    // validation range follows how many rows are on screen.
                    if (rowCount > 0)
                    {
                        int cols = worksheet.UsedRange.Columns.Count();

                        // Headers sit in the row just above actualDataStartRow and are compared
                        // case-insensitively, so "sales_ledger_name" also matches. The first match
                        // wins.
                        for (int i = 1; i < cols; i++)
                        {
                            if ("Sales_Ledger_Name".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, i].Value.ToUpper()))
                            {
                                colIndex = i;
                                break;
                            }
                        }
                    }

                    // When the header is not found, no validation is added, but the workbook is
                    // still saved.
                    if (colIndex != -1)
                    {
                        // The validation range runs from actualDataStartRow to rowCount,
                        // inclusive, in the matched column.
                        IDataValidation dataValidation = worksheet.Range[actualDataStartRow, colIndex, rowCount, colIndex].DataValidation;

                        //Worksheet for values
                        List<string> pNames = ledgersMap["SalesLedger"].Select(l => l.Name).ToList();

                        // Sort uses the default culture-aware string comparison, so the dropdown
                        // lists the names in that order.
                        pNames.Sort();

                        // The hidden list sheet is created once and then reused. Clearing it on
                        // every call ensures that names removed from the ledger list do not
                        // linger.
                        if (workbook.Worksheets.Where(w => "SALES_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("SALES_LEDGERS");
                        }

                        IWorksheet salesLedgerDropdownWorksheet = workbook.Worksheets["SALES_LEDGERS"];
                        salesLedgerDropdownWorksheet.Clear();
                        salesLedgerDropdownWorksheet.Visibility = WorksheetVisibility.Hidden;

                        // With no names, the list sheet stays empty and the column gets no list
                        // validation.
                        if (pNames.Count > 0)
                        {
                            IRange range = salesLedgerDropdownWorksheet.Range;
                            int count = 0;
                            foreach (string name in pNames)
                            {
                                // The names fill column A starting at row 1. For example, three
                                // names go to A1, A2 and A3, which is exactly the sheet's used
                                // range.
                                range[++count, 1].Value = name;
                            }

                            // User type with a DataRange makes a list dropdown from the hidden
                            // sheet. With the error box off, a value that is not in the list is
                            // still accepted.
                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = salesLedgerDropdownWorksheet.UsedRange;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ShowErrorBox = false;
                        }
                    }
                    // Overwrites the template file in place with the updated dropdown.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting customer name dropdown values. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }


        /// <summary>
        /// Works like SetSalesLedgerNameDropdownValues, but targets the Customer_Name column, takes
        /// names from ledgersMap["SalesPartyNameLedgers"] and stores them in the hidden
        /// SALES_PARTYNAME_LEDGERS sheet. It also switches the workbook to automatic calculation
        /// before saving.
        /// </summary>
        void SetCustomerNameDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    application.Workbooks.Add(CsvTemplateFilePath);

                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    workbook.CalculationOptions.CalculationMode = ExcelCalculationMode.Automatic;

                    int actualDataStartRow = this.actualDataStartRow;
                    int rowCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;

                    int colIndex = -1;
                    if (rowCount > 0)
                    {
                        int cols = worksheet.UsedRange.Columns.Count();

                        for (int i = 1; i < cols; i++)
                        {
                            // The header search ignores case and stops at the first match in the
                            // row above actualDataStartRow.
                            if ("Customer_Name".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, i].Value.ToUpper()))
                            {
                                colIndex = i;
                                break;
                            }
                        }
                    }

                    if (colIndex != -1)
                    {
                        IDataValidation dataValidation = worksheet.Range[actualDataStartRow, colIndex, rowCount, colIndex].DataValidation;

                        //Worksheet for values
                        List<string> cNames = ledgersMap["SalesPartyNameLedgers"].Select(l => l.Name).OrderBy(l => l).ToList();

                        if (workbook.Worksheets.Where(w => "SALES_PARTYNAME_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("SALES_PARTYNAME_LEDGERS");
                        }

                        // The sheet is cleared on every call so that the dropdown holds only the
                        // current party names.
                        IWorksheet cNameDropdownWorksheet = workbook.Worksheets["SALES_PARTYNAME_LEDGERS"];
                        cNameDropdownWorksheet.Clear();
                        cNameDropdownWorksheet.Visibility = WorksheetVisibility.Hidden;

                        if (cNames.Count > 0)
                        {
                            IRange range = cNameDropdownWorksheet.Range;
                            int count = 0;
                            foreach (string name in cNames)
                            {
                                range[++count, 1].Value = name;
                            }

                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = cNameDropdownWorksheet.UsedRange;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ShowErrorBox = false;
                        }
                    }
                    // The template file is rewritten even when no Customer_Name header was found.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting customer name dropdown values. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reloads only the ledger lists whose keys are already in ledgersMap, so it never adds a
        /// key that PopulateRequiredLedgers has not created. The rounding-off list is left as it
        /// was. After reloading, it rebuilds the customer dropdown in the template and reruns both
        /// highlight passes.
        /// </summary>
        private void CreateSalesPartyNameLedgersForm_NewLedgerCreated(object sender, EventArgs e)
        {
            try
            {
                if (ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    ILedgerBL bl = new LedgerBL();
                    ledgersMap["SalesPartyNameLedgers"] = bl.GetSalesLedgerForPartyName();
                }

                if (ledgersMap.ContainsKey("SalesLedger"))
                {
                    ILedgerBL bl = new LedgerBL();
                    ledgersMap["SalesLedger"] = bl.GetSalesLedgerNames();
                }

                if (ledgersMap.ContainsKey("SalesAndExpenseLedger"))
                {
                    ILedgerBL bl = new LedgerBL();
                    ledgersMap["SalesAndExpenseLedger"] = bl.GetAllSalesLedgerNames();
                }

                if (ledgersMap.ContainsKey("TaxLedger"))
                {
                    ILedgerBL bl = new LedgerBL();
                    ledgersMap["TaxLedger"] = bl.GetAllTaxesLedgers();
                }

                if (ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ILedgerBL bl = new LedgerBL();
                    ledgersMap["ExpenseLedgers"] = bl.GetAllExpenseLedgers();
                }

                // These calls come after the reloads so that the dropdown and the highlighting
                // work from the refreshed ledger lists.
                SetCustomerNameDropdownValues();
                HighlightMissingSalesLedgerName();
                HighlightMissingCustomerName();

            }
            catch (Exception ex)
            {
                _logger.Error("Exception while reloading purchase party name ledgers after creating new ledgers successfully. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Finds the Total, Inventory_Amount, Inventory_Qty, Inventory_Rate and Discount columns by
        /// exact, case-sensitive header text in row 1 and stores their column numbers in shared
        /// fields. It then adds decimal validation to the data rows of those columns. If any of the
        /// five columns is not found, it shows that column's error and adds no validation at all.
        /// </summary>
        private void SetLedgersColumnDataType()
        {
            try
            {
                int rowCount = salesWithInventorySpreadSheet.ActiveGrid.RowCount;

                if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int columns = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                for (int i = 0; i < columns; i++)
                {
                    if ("Total".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        // Columns is zero-based and Range columns are one-based, so the field
                        // stores i+1. For example, Total as the eighth header (i = 7) is stored as
                        // 8.
                        totalColumnIndex = i + 1;
                    }
                    if ("Inventory_Amount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryAmountColumnIndex = i + 1;
                    }
                    if ("Inventory_Qty".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryQtyColumnIndex = i + 1;
                    }
                    if ("Inventory_Rate".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        inventoryRateColumnIndex = i + 1;
                    }
                    if ("Discount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        discountColumnIndex = i + 1;
                    }
                }

                // The columns are checked in this order, so only the first missing one is
                // reported.
                if (inventoryAmountColumnIndex == -1)
                {
                    ShowErrorMessage("Inventory_Amount column does not exists.", true);
                    return;
                }

                if (totalColumnIndex == -1)
                {
                    ShowErrorMessage("Total column does not exists.", true);
                    return;
                }

                if (inventoryQtyColumnIndex == -1)
                {
                    ShowErrorMessage("Inventory_Qty column does not exists.", true);
                    return;
                }

                if (inventoryRateColumnIndex == -1)
                {
                    ShowErrorMessage("Inventory_Rate column does not exists.", true);
                    return;
                }

                if (discountColumnIndex == -1)
                {
                    ShowErrorMessage("Discount column does not exists", true);
                    return;
                }

                // Every column from Inventory_Amount through Total, inclusive, gets the same rule,
                // which relies on Total lying to the right of Inventory_Amount. For example,
                // Amount at 5 and Total at 9 covers columns 5 to 9. If Total lies to the left, no
                // column is covered.
                for (int colIndex = inventoryAmountColumnIndex; colIndex <= totalColumnIndex; colIndex++)
                {
                    // Rows actualDataStartRow through rowCount, inclusive, are covered.
                    for (int row = actualDataStartRow; row < rowCount + 1; row++)
                    {
                        IDataValidation dataValidation = salesWithInventorySpreadSheet.ActiveSheet.Range[row, colIndex].DataValidation;
                        dataValidation.AllowType = ExcelDataType.Decimal;
                        dataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        dataValidation.ErrorBoxTitle = "Error";
                        dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        // A lower bound of -decimal.MaxValue accepts any decimal, so a value like
                        // -5 passes. The rule only rejects non-decimal input, using a Stop error
                        // box.
                        dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        dataValidation.FirstFormula = (-decimal.MaxValue).ToString();
                        dataValidation.ShowPromptBox = true;
                    }
                }

                if (inventoryQtyColumnIndex != -1)
                {
                    // Inventory_Qty gets the same accept-any-decimal rule, since it may lie
                    // outside the Amount to Total span.
                    for (int row = actualDataStartRow; row < rowCount + 1; row++)
                    {
                        IDataValidation dataValidation = salesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryQtyColumnIndex].DataValidation;
                        dataValidation.AllowType = ExcelDataType.Decimal;
                        dataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        dataValidation.ErrorBoxTitle = "Error";
                        dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        dataValidation.FirstFormula = (-decimal.MaxValue).ToString();
                        dataValidation.ShowPromptBox = true;
                    }
                }

                if (inventoryRateColumnIndex != -1)
                {
                    // Inventory_Rate gets the same accept-any-decimal rule.
                    for (int row = actualDataStartRow; row < rowCount + 1; row++)
                    {
                        IDataValidation dataValidation = salesWithInventorySpreadSheet.ActiveSheet.Range[row, inventoryRateColumnIndex].DataValidation;
                        dataValidation.AllowType = ExcelDataType.Decimal;
                        dataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        dataValidation.ErrorBoxTitle = "Error";
                        dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        dataValidation.FirstFormula = (-decimal.MaxValue).ToString();
                        dataValidation.ShowPromptBox = true;
                    }
                }

                if (discountColumnIndex != -1)
                {
                    for (int row = actualDataStartRow; row < rowCount + 1; row++)
                    {
                        IDataValidation dataValidation = salesWithInventorySpreadSheet.ActiveSheet.Range[row, discountColumnIndex].DataValidation;
                        dataValidation.AllowType = ExcelDataType.Decimal;
                        dataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        dataValidation.ErrorBoxTitle = "Error";
                        dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        // Unlike the other columns, Discount has a lower bound of zero, so a
                        // negative discount such as -1 is rejected with the Stop error box.
                        decimal expectedValue = 0.0M;
                        dataValidation.FirstFormula = expectedValue.ToString();
                        dataValidation.ShowPromptBox = true;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting ledger columns data type. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Does nothing when the grid has no rows. Otherwise it sets the invoice date column's type
        /// first and then the ledger amount columns.
        /// </summary>
        void SetDataTypeOnSheet()
        {
            try
            {
                if (salesWithInventorySpreadSheet.ActiveGrid.RowCount > 0)
                {
                    SetInvoiceDateColumnDataType();
                    SetLedgersColumnDataType();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting data type on sheet. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        #endregion
    }
}
