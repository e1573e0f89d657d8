/*
 * Checks ledger names entered in the sales-with-inventory-and-batch spreadsheet against ledger
 * lists cached in ledgersMap, adding cell comments to unknown names, and prepares both the live
 * sheet and its template workbook for data entry. PopulateRequiredLedgers fills ledgersMap from
 * LedgerBL, and ClearRequiredLedgers removes the same six keys so the next populate fetches them
 * again. ValidationInputLedgers, the dropdown builders and the new-ledger handler all read that
 * shared map. The dropdown builders rewrite the file at CsvTemplateFilePath with hidden lookup
 * sheets, while the data-type methods attach decimal validation to the live grid. Every method
 * except ShowSuccessMessage logs through _logger and rethrows, so failures still reach the caller.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessLayer;
using ExcelDataUtility.Interface;
using log4net;
using PreProcessorLoader;
using PreProcessorLoader.Interface;
using PreProcessorUploader;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator;
using PreProcessorUploader.Validator.Interface;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utility;

namespace JaldeTix
{
    public partial class SalesWithInventoryWithBatchForm : Form
    {
        /// <summary>
        /// Validating the companyLedgers with InputLedgers.
        /// If found not listed ledger than, highlighting the respective cell.
        /// </summary>
        /// <returns></returns>
        private bool ValidationInputLedgers()
        {
            try
            {
                // Needs PreProcessorLoader to be set first, as SetPreProcessors does. The returned
                // map must hold the TaxLedger, ExpenseLedger and RoundOffLedger keys, or the
                // indexers below throw KeyNotFoundException, which is logged and rethrown.
                Dictionary<string, List<string>> ledgers = PreProcessorLoader.GetInputLedgers();

                // Names are upper-cased on both sides so matching ignores case. As the keys show,
                // expenseLedgerNames holds the input tax ledgers and invoiceLedgerNames holds the
                // input expense ledgers.
                List<string> expenseLedgerNames = ledgers["TaxLedger"].Select(t => t.ToUpper()).ToList();
                List<string> invoiceLedgerNames = ledgers["ExpenseLedger"].Select(l => l.ToUpper()).ToList();
                List<string> roundingOffLedgerNames = ledgers["RoundOffLedger"].Select(l => l.ToUpper()).ToList();

                // These company-side lists come from ledgersMap, so PopulateRequiredLedgers must
                // have run. SalesAndExpenseLedger backs the sales ledger column check and
                // ExpenseLedgers backs the expense header check.
                List<string> ledgerNames = ledgersMap["TaxLedger"].Select(l => l.Name.ToUpper()).ToList();
                List<string> salesLedgerNames = ledgersMap["SalesAndExpenseLedger"].Select(l => l.Name.ToUpper()).ToList();
                List<string> salesPartyNameLedgers = ledgersMap["SalesPartyNameLedgers"].Select(l => l.Name.ToUpper()).ToList();
                List<string> purchasePartyNameLedgers = ledgersMap["ExpenseLedgers"].Select(l => l.Name.ToUpper()).ToList();
                List<string> roundingOffLedgerNames1 = ledgersMap["SalesRoundingOffLedgers"].Select(l => l.Name.ToUpper()).ToList();

                // Except yields the input names missing from the company lists, with duplicates
                // collapsed. For example, input {CGST, IGST} against company {CGST} gives {IGST}.
                // A header is only flagged below if it appears in one of these lists.
                List<string> invalidTaxLedgerNames = expenseLedgerNames.Except(ledgerNames).ToList();
                List<string> invalidExpenseLedgerNames = invoiceLedgerNames.Except(purchasePartyNameLedgers).ToList();
                List<string> invalidRoundingOffLedgersNames = roundingOffLedgerNames.Except(roundingOffLedgerNames1).ToList();


                bool valid = true;

                // The scan bound comes from the grid's row count, while the early return and the
                // column count come from the sheet's used range.
                int rowCount = salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;

                // An empty used range leaves nothing to check, so the sheet counts as valid.
                if (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return valid;
                }

                // The column count comes from the used range's header row and bounds both the
                // blank-row test and the header pass below.
                int columnCount = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // Rows run from actualDataStartRow through rowCount inclusive. The loop stops at
                // the first row that is blank across all used columns, so data after a gap is not
                // checked.
                for (int rowIndex = actualDataStartRow; rowIndex <= rowCount; rowIndex++)
                {
                    if (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank)
                    {
                        break;
                    }

                    string customerName = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].DisplayText;

                    // Blank cells are skipped. A non-blank customer name that is not among the
                    // party-name ledgers is recorded and gets a cell comment, and InvalidateCell
                    // repaints the cell so the note shows.
                    if (!string.IsNullOrWhiteSpace(customerName) && !salesPartyNameLedgers.Contains(customerName.ToUpper()))
                    {
                        invalidSalesPartyNameLedgers.Add(customerName);
                        (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].AddComment() as ITextBox).Text =
                            "Ledger does not exists in tally.";
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerNameColumnIndex);
                        valid = false;
                    }

                    string salesLedgerName = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, salesLedgerNameColumnIndex].DisplayText;

                    // The sales ledger column is checked the same way, but against
                    // SalesAndExpenseLedger, not the SalesLedger list that feeds the dropdown.
                    if (!string.IsNullOrWhiteSpace(salesLedgerName) && !salesLedgerNames.Contains(salesLedgerName.ToUpper()))
                    {
                        invalidSalesLedgers.Add(salesLedgerName);
                        (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, salesLedgerNameColumnIndex].AddComment() as ITextBox).Text =
                            "Ledger does not exists in tally.";
                        salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, salesLedgerNameColumnIndex);
                        valid = false;
                    }
                }

                // These field lists are not cleared in this method, so they keep entries from
                // earlier calls. Distinct only removes repeats: one customer flagged on three rows
                // is listed once.
                invalidSalesPartyNameLedgers = invalidSalesPartyNameLedgers.Distinct().ToList();
                invalidSalesLedgers = invalidSalesLedgers.Distinct().ToList();

                // Second pass over the header cells. A header naming an unknown tax, expense or
                // round-off ledger is flagged only if its column actually carries a non-zero
                // value.
                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    string columnName = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText;
                    // ToUpper on the header matches the upper-cased invalid lists. ResultDataTable
                    // must have a column with this exact header text, or the DataRow indexer
                    // throws.
                    if (invalidExpenseLedgerNames.Contains(columnName.ToUpper()))
                    {
                        // invalid stays false unless some row holds a non-blank, non-zero value in
                        // this column.
                        bool invalid = false;
                        foreach (DataRow dr in ResultDataTable.Rows)
                        {
                            // A DBNull value prints as an empty string and counts as blank. Blank
                            // and zero values move on to the next row.
                            if (dr[columnName] != null && !string.IsNullOrWhiteSpace(dr[columnName].ToString()))
                            {
                                // Worked case: column values "", "0" and "0.00" leave invalid
                                // false. A row holding "12.5", or unparseable text such as "abc",
                                // sets invalid and ends the scan.
                                if (decimal.TryParse(dr[columnName].ToString(), out decimal result))
                                {
                                    if ((decimal.Zero).Equals(result))
                                    {
                                        continue;
                                    }
                                }

                                invalid = true;
                                break;
                            }
                        }
                        if (invalid)
                        {
                            // The comment goes on the header cell, not a data cell, and row 1 is
                            // repainted at this column index.
                            invalidInputExpenseLedgers.Add(columnName);
                            (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].AddComment() as ITextBox).Text =
                                "Ledger does not exists in tally.";
                            salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(1, columnIndex);
                            valid = false;
                        }
                    }

                    // Headers in the unknown tax ledger list get the same zero-tolerant check. A
                    // header that matches more than one list is recorded in each matching list.
                    if (invalidTaxLedgerNames.Contains(columnName.ToUpper()))
                    {
                        bool invalid = false;
                        foreach (DataRow dr in ResultDataTable.Rows)
                        {
                            if (dr[columnName] != null && !string.IsNullOrWhiteSpace(dr[columnName].ToString()))
                            {
                                if (decimal.TryParse(dr[columnName].ToString(), out decimal result))
                                {
                                    if ((decimal.Zero).Equals(result))
                                    {
                                        continue;
                                    }
                                }

                                invalid = true;
                                break;
                            }
                        }
                        if (invalid)
                        {
                            invalidInputTaxLedgers.Add(columnName);
                            (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].AddComment() as ITextBox).Text =
                                "Ledger does not exists in tally.";
                            salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(1, columnIndex);
                            valid = false;
                        }
                    }

                    // Round-off headers follow the same rule and are recorded in
                    // invalidInputRoundingOffLedgers.
                    if (invalidRoundingOffLedgersNames.Contains(columnName.ToUpper()))
                    {
                        bool invalid = false;
                        foreach (DataRow dr in ResultDataTable.Rows)
                        {
                            if (dr[columnName] != null && !string.IsNullOrWhiteSpace(dr[columnName].ToString()))
                            {
                                if (decimal.TryParse(dr[columnName].ToString(), out decimal result))
                                {
                                    if ((decimal.Zero).Equals(result))
                                    {
                                        continue;
                                    }
                                }

                                invalid = true;
                                break;
                            }
                        }
                        if (invalid)
                        {
                            invalidInputRoundingOffLedgers.Add(columnName);
                            (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].AddComment() as ITextBox).Text =
                                "Ledger does not exists in tally.";
                            salesWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(1, columnIndex);
                            valid = false;
                        }
                    }
                }

                // Returns false if any customer, sales ledger or header was flagged; the invalid
                // lists hold the details.
                return valid;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while validating input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
        }



        /// <summary>
        /// Setting Object of PreProcessorLoader,PreProcessorUploader, Validator with SalesInvoice
        /// </summary>
        private void SetPreProcessors()
        {
            try
            {
                // ValidationInputLedgers reads its input ledgers from this loader, so this method
                // must run before validation.
                PreProcessorLoader = new SalesWithInventoryWithBatchPreProcessorLoader(EntityMetadata, inputLedgers);
                PreProcessorUploader = new SalesWithInventoryPreProcessorUploader(EntityMetadata);
                Validator = new SalesWithInventoryValidator();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting pre processors. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Get Selected Company
        /// </summary>
        /// <returns>Selected Company</returns>
        private CompanyMaster GetCompanyMaster(string companyName)
        {
            try
            {
                // Uses an exact, case-sensitive name match over the cached companies and returns
                // null when none matches. A null companyName, or a companies list that was never
                // loaded, throws; the exception is logged and rethrown.
                return companies.Where(c => companyName.Equals(c.CompanyName)).FirstOrDefault();
            }
            catch (Exception ex)
            {
                string message = "Exception while getting company name. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                throw;
            }
        }

        /// <summary>
        /// Gets All Companies
        /// </summary>
        /// <returns>List of Companies</returns>
        private List<CompanyMaster> GetCompanyList()
        {
            try
            {
                // Lazy load: the list is fetched once and then reused. An empty result is not kept
                // as final, so each later call fetches again.
                if (companies == null || companies.Count == 0)
                {
                    ICompanyBL companyBL = new CompanyBL();
                    companies = companyBL.GetAllCompanies();
                }
                return companies;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting copany list. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Shows Error Meassage dialog, according to the parameter show or hide the exception message.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="showDetailException"></param>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                // The caller's text is shown only when showDetailException is true.
                if (showDetailException)
                {
                    MessageBox.Show(message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // Otherwise a generic message is shown in place of the detail.
                    MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Showing Success Message dialog
        /// </summary>
        /// <param name="message"></param>
        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Clearing required ledgers
        /// </summary>
        private void ClearRequiredLedgers()
        {
            try
            {
                // Removes the same six keys that PopulateRequiredLedgers fills, so calling Clear
                // and then Populate fetches every list again.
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
            catch (Exception exception)
            {
                _logger.Error("Exception while clearing required ledgers. Exception " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Populating potentially required ledgers
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                // Only missing keys are fetched and lists already present are kept, so a list
                // stays stale until ClearRequiredLedgers removes its key. One LedgerBL instance
                // serves every fetch.
                ILedgerBL ledgerBL = new LedgerBL();
                if (!ledgersMap.ContainsKey("TaxLedger"))
                {
                    ledgersMap["TaxLedger"] = ledgerBL.GetAllTaxesLedgers();
                }

                if (!ledgersMap.ContainsKey("SalesLedger"))
                {
                    ledgersMap["SalesLedger"] = ledgerBL.GetSalesLedgerNames();
                }

                if (!ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    ledgersMap["SalesPartyNameLedgers"] = ledgerBL.GetSalesLedgerForPartyName();
                }

                if (!ledgersMap.ContainsKey("SalesAndExpenseLedger"))
                {
                    ledgersMap["SalesAndExpenseLedger"] = ledgerBL.GetAllSalesLedgerNames();
                }

                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ledgersMap["ExpenseLedgers"] = ledgerBL.GetAllExpenseLedgers();
                }

                if (!ledgersMap.ContainsKey("SalesRoundingOffLedgers"))
                {
                    ledgersMap["SalesRoundingOffLedgers"] = ledgerBL.GetRoundingOffLedgerNames();
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating party names. Exception " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// This procedure will varify the Sales_Ledger_Name column and create a dropdown(DataValidationList) in next page
        /// </summary>
        private void SetSalesLedgerNameDropdownValues()
        {
            try
            {
                // Works on the template file on disk, not the on-screen grid. The workbook is
                // loaded from CsvTemplateFilePath, edited, and saved back to the same path.
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    application.Workbooks.Add(CsvTemplateFilePath);

                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    // Validation rows run from actualDataStartRow to the grid's row count, and the
                    // header is looked up in the row just above the data.
                    int rowStartIndex = actualDataStartRow; //for skipping first row
                    int rowEndIndex = salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                    int ledgerNameColumnIndex = -1;

                    if (rowEndIndex > 0)
                    {
                        int lastColumn = worksheet.UsedRange.Columns.Count();
                        // The header match ignores case and searches from column 1 while i is
                        // below the used-range column count. If nothing matches,
                        // ledgerNameColumnIndex stays -1 and the dropdown is skipped.
                        for (int i = 1; i < lastColumn; i++)
                        {
                            if ("Sales_Ledger_Name".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, i].Value.ToUpper()))
                            {
                                ledgerNameColumnIndex = i;
                                break;
                            }
                        }
                    }

                    if (ledgerNameColumnIndex != -1)
                    {
                        IDataValidation dataValidation = worksheet.Range[rowStartIndex, ledgerNameColumnIndex, rowEndIndex, ledgerNameColumnIndex].DataValidation;

                        // Needs the SalesLedger key, which PopulateRequiredLedgers fills. The
                        // names are sorted so the dropdown lists them alphabetically.
                        List<string> ledgerNames = ledgersMap["SalesLedger"].Select(l => l.Name).ToList();
                        ledgerNames.Sort();

                        // The lookup sheet is created only once but cleared on every run, so names
                        // no longer returned do not linger.
                        if (workbook.Worksheets.Where(w => "SALES_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("SALES_LEDGERS");
                        }

                        IWorksheet dataWorkSheet = workbook.Worksheets["SALES_LEDGERS"];
                        dataWorkSheet.Clear();
                        // The sheet is hidden from view but still serves as the list source.
                        dataWorkSheet.Visibility = WorksheetVisibility.Hidden;

                        // Names go into column A from row 1 down, so UsedRange covers exactly
                        // them; three names give A1:A3 as the source. With no names the sheet
                        // stays empty and the validation is left unset.
                        if (ledgerNames.Count > 0)
                        {
                            IRange range = dataWorkSheet.Range;
                            int rowIndex = 0;
                            foreach (string ledgerName in ledgerNames)
                            {
                                range[++rowIndex, 1].Value = ledgerName;
                            }
                            // The User type with DataRange turns each target cell into a list
                            // picker drawing from the hidden sheet.
                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = dataWorkSheet.UsedRange;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            // With ShowErrorBox set to false, a typed value outside the list is
                            // kept rather than rejected.
                            dataValidation.ShowErrorBox = false;
                        }
                    }

                    // Overwrites the template file in place.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting customer name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Builds the Customer_Name dropdown in the template file the same way
        /// SetSalesLedgerNameDropdownValues builds the sales ledger one, using the
        /// SalesPartyNameLedgers list and a hidden SALES_PARTYNAME_LEDGERS sheet.
        /// </summary>
        private void SetCustomerNameDropdownValues()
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
                    // Calculation mode is switched to automatic before the workbook is saved.
                    workbook.CalculationOptions.CalculationMode = ExcelCalculationMode.Automatic;
                    int rowStartIndex = actualDataStartRow; //for skipping first row
                    int rowEndIndex = salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                    // This local shadows the customerNameColumnIndex field that
                    // ValidationInputLedgers uses, so the field is not changed here.
                    int customerNameColumnIndex = -1;

                    if (rowEndIndex > 0)
                    {
                        int lastColumn = worksheet.UsedRange.Columns.Count();
                        for (int i = 1; i < lastColumn; i++)
                        {
                            if ("Customer_Name".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, i].Value.ToUpper()))
                            {
                                customerNameColumnIndex = i;
                                break;
                            }
                        }
                    }

                    if (customerNameColumnIndex != -1)
                    {
                        IDataValidation dataValidation = worksheet.Range[rowStartIndex, customerNameColumnIndex, rowEndIndex, customerNameColumnIndex].DataValidation;

                        // OrderBy gives the same alphabetical order as the in-place Sort in the
                        // sales ledger version.
                        List<string> customerNames = ledgersMap["SalesPartyNameLedgers"].Select(l => l.Name).OrderBy(l => l).ToList();

                        if (workbook.Worksheets.Where(w => "SALES_PARTYNAME_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("SALES_PARTYNAME_LEDGERS");
                        }

                        IWorksheet dataWorkSheet = workbook.Worksheets["SALES_PARTYNAME_LEDGERS"];
                        dataWorkSheet.Clear();
                        dataWorkSheet.Visibility = WorksheetVisibility.Hidden;

                        if (customerNames.Count > 0)
                        {
                            IRange range = dataWorkSheet.Range;
                            int rowIndex = 0;
                            foreach (string customerName in customerNames)
                            {
                                range[++rowIndex, 1].Value = customerName;
                            }
                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = dataWorkSheet.UsedRange;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ShowErrorBox = false;
                        }
                    }

                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting customer name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Reload sales party name, sales, tax and expense ledgers
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CreateSalesPartyNameLedgersForm_NewLedgerCreated(object sender, EventArgs e)
        {
            try
            {
                // Only lists already in the map are fetched again, each through a new LedgerBL. A
                // missing key stays missing, and SalesRoundingOffLedgers is not fetched here.
                if (ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["SalesPartyNameLedgers"] = ledgerBL.GetSalesLedgerForPartyName();
                }

                if (ledgersMap.ContainsKey("SalesLedger"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["SalesLedger"] = ledgerBL.GetSalesLedgerNames();
                }

                if (ledgersMap.ContainsKey("SalesAndExpenseLedger"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["SalesAndExpenseLedger"] = ledgerBL.GetAllSalesLedgerNames();
                }

                if (ledgersMap.ContainsKey("TaxLedger"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["TaxLedger"] = ledgerBL.GetAllTaxesLedgers();
                }

                if (ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["ExpenseLedgers"] = ledgerBL.GetAllExpenseLedgers();
                }

                // The maps are refreshed first so the rebuilt customer dropdown and the highlight
                // passes see the newly created ledger. Only the customer dropdown is rebuilt, not
                // the sales ledger one.
                SetCustomerNameDropdownValues();
                HighlightMissingSalesLedgerName();
                HighlightMissingCustomerName();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while reloading purchase party name ledgers after creating new ledgers successfully. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Setting decimal data type for amount, quantity, rate and discount columns
        /// </summary>
        private void SetLedgersColumnDataType()
        {
            try
            {
                // Rows come from the grid's row count, while headers are read from the sheet's
                // used range.
                int rowEndIndex = salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                if (salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int columnCount = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                // Header matching is exact and case-sensitive. The loop index is zero-based, so
                // one is added to give the one-based column that Range[row, column] expects.
                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    if ("Total".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        totalColumnIndex = columnIndex + 1;
                    }
                    if ("Inventory_Amount".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryAmountColumnIndex = columnIndex + 1;
                    }

                    if ("Inventory_Qty".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryQtyColumnIndex = columnIndex + 1;
                    }
                    if ("Inventory_Rate".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryRateColumnIndex = columnIndex + 1;
                    }
                    if ("Discount".Equals(salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        discountColumnIndex = columnIndex + 1;
                    }
                }

                // Each missing header shows its own message and returns before any validation is
                // set. The checks run in this order, so only the first missing header is reported.
                // The loop above assigns only on a match, so a value left from an earlier call
                // survives if its header is gone.
                if (inventoryAmountColumnIndex == -1)
                {
                    ShowErrorMessage("Inventory_Amount column does not exists.", true);
                    return;
                }
                if(totalColumnIndex == -1)
                {
                    ShowErrorMessage("Total column does not exists.", true);
                    return;
                }
                if(inventoryQtyColumnIndex == -1)
                {
                    ShowErrorMessage("Inventory_Qty column does not exists.", true);
                    return;
                }
                if(inventoryRateColumnIndex == -1)
                {
                    ShowErrorMessage("Inventory_Rate column does not exists.", true);
                    return;
                }
                if(discountColumnIndex == -1)
                {
                    ShowErrorMessage("Discount column does not exists", true);
                    return;
                }

                // Every column from Inventory_Amount through Total inclusive gets decimal
                // validation; with the amount column at 8 and total at 12, columns 8 to 12 are
                // covered. If Total sits left of Inventory_Amount, this loop does nothing.
                for (int columnIndex = inventoryAmountColumnIndex; columnIndex <= totalColumnIndex; columnIndex++)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < rowEndIndex + 1; rowIndex++)
                    {
                        // Validation is set cell by cell on the live sheet, for rows
                        // actualDataStartRow through rowEndIndex inclusive.
                        IDataValidation dataValidation = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DataValidation;
                        dataValidation.AllowType = ExcelDataType.Decimal;
                        dataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        dataValidation.ErrorBoxTitle = "Error";
                        dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        // GreaterOrEqual against Decimal.MinValue accepts any decimal, so the rule
                        // only enforces the type, and the Stop style rejects non-decimal input.
                        dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        dataValidation.FirstFormula = Decimal.MinValue.ToString();
                        dataValidation.ShowPromptBox = true;
                    }
                }

                // Quantity and rate get the same type-only rule on their own columns, whether or
                // not those columns fall inside the amount-to-total span.
                if(inventoryQtyColumnIndex != -1)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < rowEndIndex + 1; rowIndex++)
                    {
                        IDataValidation dataValidation = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, inventoryQtyColumnIndex].DataValidation;
                        dataValidation.AllowType = ExcelDataType.Decimal;
                        dataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        dataValidation.ErrorBoxTitle = "Error";
                        dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        dataValidation.FirstFormula = Decimal.MinValue.ToString();
                        dataValidation.ShowPromptBox = true;
                    }
                }
                if(inventoryRateColumnIndex != -1)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < rowEndIndex + 1; rowIndex++)
                    {
                        IDataValidation dataValidation = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, inventoryRateColumnIndex].DataValidation;
                        dataValidation.AllowType = ExcelDataType.Decimal;
                        dataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        dataValidation.ErrorBoxTitle = "Error";
                        dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        dataValidation.FirstFormula = Decimal.MinValue.ToString();
                        dataValidation.ShowPromptBox = true;
                    }
                }
                if(discountColumnIndex != -1)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < rowEndIndex + 1; rowIndex++)
                    {
                        IDataValidation dataValidation = salesWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, discountColumnIndex].DataValidation;
                        dataValidation.AllowType = ExcelDataType.Decimal;
                        dataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        dataValidation.ErrorBoxTitle = "Error";
                        dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        // Discount uses zero as its lower bound, so a negative discount such as -5
                        // is rejected, unlike the other columns.
                        decimal zero = decimal.Zero;
                        dataValidation.FirstFormula = zero.ToString();
                        dataValidation.ShowPromptBox = true;
                    }
                }
            }
            catch (Exception exception)
            {
                // Logs and rethrows, so SetDataTypeOnSheet sees the failure and logs it again.
                _logger.Error("Exception while setting ledger columns data type. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Setting DataType of invoice date and ledger column for data validation
        /// </summary>
        private void SetDataTypeOnSheet()
        {
            try
            {
                // Skipped when the grid has no rows. The order is invoice date, ledger and amount
                // columns, manufacturing date, then expiry date. SetLedgersColumnDataType returns
                // rather than throws on a missing column, so the date steps still run.
                if (salesWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    SetInvoiceDateColumnDataType();
                    SetLedgersColumnDataType();
                    SetMfgDateColumnDataType();
                    SetExpiryDateColumnDataType();
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting data type on sheet. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
    }
}
