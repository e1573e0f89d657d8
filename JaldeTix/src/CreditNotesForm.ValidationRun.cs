/*
 * Validates the credit-note grid and keeps its ledger dropdowns in step with the ledgers loaded
 * into ledgersMap. PopulateResultDataTableAndValidateData drives the run. It reads the CSV
 * template at CsvTemplateFilePath to find which columns hold sales and tax ledger names, saves the
 * grid as a timestamped CSV, has PreProcessorLoader build and fill ResultDataTable from that file,
 * and then totals and validates it. When ledgers are missing, it offers a CreateNewLedgerForm.
 * That form's NewLedgerCreated event reloads the ledger lists, rewrites the hidden dropdown sheets
 * in the template and re-marks unknown customer names. The methods share form fields: ledgersMap,
 * inputLedgers, the invalidInput* lists, the customer column indexes and actualDataStartRow.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Spreadsheet;
using global::Utility.ExceptionHelper;
using Utility;
using BusinessEntity;
using BusinessLayer;
using Utility.Interface;
using BusinessEntity.Interface;
using PreProcessorLoader.Interface;
using System.IO;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Forms.CellGrid;
using log4net;
using JaldeTix.Helper.Interface;
using JaldeTix.Helper;

namespace JaldeTix
{
    public partial class CreditNotesForm : Form
    {
        #region Class Level Variable
        #endregion

        /// <summary>
        /// Collects every ledger name placed under a "Duties and Taxes" header in the template and
        /// stores the list in inputLedgers under that header text. The template is read from disk,
        /// not from the live grid.
        /// </summary>
        private void SetInputTaxLedgers()
        {
            try
            {
                List<string> inputTaxLedgers = new List<string>();
                // The engine is disposed when the using block ends, so the workbook is used only
                // inside it.
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    // Opens a new workbook built from the template file; the file itself is not
                    // changed here.
                    IWorkbook workbook = application.Workbooks.Add(CsvTemplateFilePath);
                    IWorksheet worksheet = workbook.Worksheets[0];
                    // The live grid's row count decides whether the template is scanned at all.
                    // With an empty grid an empty list is still stored, replacing any earlier one.
                    if (creditNotesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        for (int iColumn = 1; iColumn < columnCount; iColumn++)
                        {
                            // Both sides are upper-cased, so a header written as "duties and
                            // taxes" also matches.
                            if ("Duties and Taxes".ToUpper().Equals(worksheet.Range[1, iColumn].Value.ToUpper()))
                            {
                                // The ledger name is taken from row 2, the cell just below the
                                // matching header in row 1.
                                inputTaxLedgers.Add(worksheet.Range[2, iColumn].Value);
                            }
                        }
                    }
                    // The indexer adds the key or replaces its list, so each call leaves only the
                    // names found this time.
                    inputLedgers["Duties and Taxes"] = inputTaxLedgers;
                }
            }
            catch (Exception exception)
            {
                // Logged and rethrown, so a failure here stops the validation run that called it.
                _logger.Error("Exception while setting input tax ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// Same scan as SetInputTaxLedgers, but for columns headed "Sales". It stores the names
        /// found under the "Sales" key of inputLedgers.
        /// </summary>
        private void SetInputSalesLedgers()
        {
            try
            {
                List<string> inputSalesLedgers = new List<string>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    IWorkbook workbook = application.Workbooks.Add(CsvTemplateFilePath);
                    IWorksheet worksheet = workbook.Worksheets[0];
                    if (creditNotesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        for (int iColumn = 1; iColumn < columnCount; iColumn++)
                        {
                            if ("Sales".ToUpper().Equals(worksheet.Range[1, iColumn].Value.ToUpper()))
                            {
                                inputSalesLedgers.Add(worksheet.Range[2, iColumn].Value);
                            }
                        }
                    }
                    inputLedgers["Sales"] = inputSalesLedgers;
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting input purchase ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// Returns the first company whose CompanyName equals the given name exactly
        /// (case-sensitive), or null when none matches.
        /// </summary>
        private CompanyMaster GetCompanyMaster(string companyName)
        {
            try
            {
                return companies.FirstOrDefault(c => companyName.Equals(c.CompanyName));
            }
            catch (Exception exception)
            {
                string exceptionDetail = "Exception while getting company name. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionDetail);
                throw;
            }
        }

        /// <summary>
        /// Finds a customer ledger in the "SalesPartyNameLedgers" list, comparing lower-cased names
        /// so case differences are ignored. Returns null when nothing matches; any exception, such
        /// as a missing key, is logged and rethrown.
        /// </summary>
        private Ledger GetSalesLedgerByName(string name)
        {
            try
            {
                return ledgersMap["SalesPartyNameLedgers"].
                    FirstOrDefault(s => name.ToLower().Equals(s.Name.ToLower()));
            }
            catch (Exception exception)
            {
                string exceptionDetail = "Exception while getting purchase ledger for name. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionDetail);
                throw;
            }
        }
        /// <summary>
        /// Saves the current grid as the company's template file so the layout the user edited is
        /// kept.
        /// </summary>
        private void SaveTemplateFile()
        {
            try
            {
                // The folder is created first so SaveAs has a directory to write into.
                fileUtility.CreateFolder(CompanyTemplateFolderPath);
                creditNotesSpreadSheet.SaveAs(CompanyTemplateFilePath);
            }
            catch (Exception exception)
            {
                // The exception is only logged, not rethrown, so the validation run goes on even
                // when the template could not be saved.
                _logger.Error("Exception while saving template file. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
            }
        }
        /// <summary>
        /// Trims leading and trailing white space from one data column of the live grid. Only
        /// "Customer_Name", "Invoice_Number" and "CN_Number" are recognised; any other name leaves
        /// columnIndex at -1 and the sheet untouched.
        /// </summary>
        private void TrimColumnValues(string columnName)
        {
            try
            {
                // Nothing to trim on an empty sheet.
                if (creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                if (string.IsNullOrWhiteSpace(columnName))
                {
                    return;
                }
                // Header cells are read from row 1, using the number of used cells in that row as
                // the column count.
                int columnCount = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int columnIndex = -1;
                // Columns[iColumn] is zero-based while Range is one-based, hence the +1 below. For
                // example, a header at Columns[2] is trimmed through Range column 3.
                for (int iColumn = 0; iColumn < columnCount; iColumn++)
                {
                    if (columnName.Equals("Customer_Name") &&
                                "Customer_Name".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[iColumn].DisplayText))
                    {
                        columnIndex = iColumn + 1;
                        break;
                    }
                    else if (columnName.Equals("Invoice_Number") &&
                            "Invoice_Number".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[iColumn].DisplayText))
                    {
                        columnIndex = iColumn + 1;
                        break;
                    }
                    else if (columnName.Equals("CN_Number") &&
                            "CN_Number".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[iColumn].DisplayText))
                    {
                        columnIndex = iColumn + 1;
                        break;
                    }
                }
                if (columnIndex != -1)
                {
                    int rowCount = creditNotesSpreadSheet.ActiveGrid.RowCount;
                    // Rows run from the first data row up to and including RowCount, because grid
                    // rows are one-based.
                    for (int iRow = actualDataStartRow; iRow < rowCount + 1; iRow++)
                    {
                        // The first row that is blank across all header columns ends the data, and
                        // the loop stops there.
                        if (creditNotesSpreadSheet.ActiveSheet.Range[iRow, 1, iRow, columnCount].IsBlank)
                        {
                            break;
                        }
                        string cellValue = creditNotesSpreadSheet.ActiveSheet.Range[iRow, columnIndex].DisplayText;
                        if (cellValue == null)
                        {
                            continue;
                        }
                        // DisplayText is written back trimmed. For example, "  ACME  " becomes
                        // "ACME".
                        creditNotesSpreadSheet.ActiveSheet.Range[iRow, columnIndex].Value = cellValue.Trim();
                        // The cell is repainted so the trimmed value shows at once.
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(iRow, columnIndex);
                    }
                }
            }
            catch (Exception exception)
            {
                string exceptionDetail = "Exception while triming inventory name. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionDetail);
                // Errors are shown to the user and logged but not rethrown, so the caller
                // continues with untrimmed values.
                ShowErrorMessage(exceptionDetail, false);
            }
        }
        /// <summary>
        /// Fills the record count and the money total labels from ResultDataTable. Nothing changes
        /// when the table is null.
        /// </summary>
        private void PopulateSummary()
        {
            try
            {
                if (ResultDataTable != null)
                {
                    lblTotalRecord.Text = "Total Records: " + ResultDataTable.Rows.Count;
                    decimal amount = 0;
                    // Without a "Total" column, the amount stays 0 and is still shown.
                    if (ResultDataTable.Columns.Contains("Total"))
                    {
                        foreach (DataRow row in ResultDataTable.Rows)
                        {
                            decimal temp;
                            // Blank or non-numeric totals are skipped rather than failing. For
                            // example, "100.50", "", "abc" and "20" add up to 120.50.
                            if (row["Total"] != null && !string.IsNullOrWhiteSpace(row["Total"].ToString()) && decimal.TryParse(row["Total"].ToString(), out temp))
                            {
                                amount += temp;
                            }
                        }
                    }
                    // The sum is formatted as local currency by the shared string utility.
                    string totalAmountInCurrency = stringUtility.GetLocalCurrencyData(amount);
                    lblTotalAmount.Text = "Total Amount: " + totalAmountInCurrency;
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating summary. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Builds a customer-name to GSTIN map from the live grid for pre-filling new customer
        /// ledgers. As a side effect, it stores the header positions in the form's column index
        /// fields.
        /// </summary>
        private Dictionary<string, string> PopulateCustomerGstInMapFromSheet()
        {
            try
            {
                Dictionary<string, string> customerGstInSheetMap = new Dictionary<string, string>();
                int rowsCount = creditNotesSpreadSheet.ActiveGrid.RowCount;
                if (rowsCount > 0)
                {
                    int columnsCount = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int iColumn = 0; iColumn < columnsCount; iColumn++)
                    {
                        // The indexes are written only when a header matches, so a value set
                        // earlier stays when the header is not found now. The -1 check below
                        // depends on that.
                        if ("Customer_Name".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[iColumn].DisplayText))
                        {
                            customerNameColumnIndex = iColumn + 1;
                        }
                        else if ("Customer_GSTIN".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[iColumn].DisplayText))
                        {
                            customerGstInColumnIndex = iColumn + 1;
                        }
                    }
                }
                if (customerGstInColumnIndex != -1 && customerNameColumnIndex != -1)
                {
                    int columnCount = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    // Rows run from the first data row up to RowCount - 1, stopping at the first
                    // fully blank row.
                    for (int iRow = actualDataStartRow; iRow < rowsCount; iRow++)
                    {
                        if (creditNotesSpreadSheet.ActiveSheet.Range[iRow, 1, iRow, columnCount].IsBlank)
                        {
                            break;
                        }
                        string customerName = creditNotesSpreadSheet.ActiveSheet.Range[iRow, customerNameColumnIndex].Value;
                        string customerGstIn = creditNotesSpreadSheet.ActiveSheet.Range[iRow, customerGstInColumnIndex].Value;
                        // Rows missing either the name or the GSTIN are left out. A repeated name
                        // keeps the GSTIN of its last row.
                        if (!string.IsNullOrWhiteSpace(customerName) && !string.IsNullOrWhiteSpace(customerGstIn))
                        {
                            customerGstInSheetMap[customerName] = customerGstIn;
                        }
                    }
                }
                return customerGstInSheetMap;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating customer GSTIN map from Sheet. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Runs one full validation pass and returns true only when the data passed.
        /// showSuccessPopUp marks the verify path, which also trims key columns and shows a success
        /// message. Other callers get just the result.
        /// </summary>
        private bool PopulateResultDataTableAndValidateData(bool showSuccessPopUp)
        {
            try
            {
                // Validation markers from the previous pass are reset before anything is read
                // again.
                ResetRowAndColumnValidationIndex();
                SaveTemplateFile();
                
                // The invalid-ledger lists are cleared here and checked after validation, so they
                // hold only names found missing in this pass.
                invalidInputSalesPartyNameLedgers.Clear();
                invalidInputSalesLedgers.Clear();
                invalidInputTaxLedgers.Clear();
                invalidInputExpenseLedgers.Clear();
                invalidInputRoundingOffLedgers.Clear();
                // The input ledger lists are rebuilt from the template before the preprocessors
                // run.
                SetInputSalesLedgers();
                SetInputTaxLedgers();
                SetInputExpenseLedgers();
                SetInputRoundingOffLedgers();
                // Each run writes a new CSV under the "Input" folder of AppDataFolder. Its name
                // comes from the current time (day, month, year, then hours, minutes and seconds),
                // so earlier runs are not overwritten.
                string filePath = Path.Combine(AppDataFolder, "Input");
                string inputFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                filePath = Path.Combine(filePath, inputFileName);
                // The sheet is saved to disk before validation because the preprocessors read the
                // file rather than the live grid.
                SaveInputFile(filePath);
                // The path is put on EntityMetadata before SetPreProcessors is called.
                EntityMetadata.FilePath = filePath;
                SetPreProcessors();
                ResultDataTable = PreProcessorLoader.CreateTableSchema();
                string errormessage;
                // A structural failure reported by the loader ends the run with false before any
                // rows are read.
                if (!PreProcessorLoader.ValidateInput(ResultDataTable, out errormessage))
                {
                    ShowErrorMessage(errormessage, true);
                    return false;
                }
                // Trimming happens only on the verify path. It edits the live grid after the input
                // file was saved, so the file is saved again and the table rebuilt from it, because
                // the loader keeps the rows it read when the table was first built.
                if (showSuccessPopUp)
                {
                    TrimColumnValues("Customer_Name");
                    TrimColumnValues("Invoice_Number");
                    TrimColumnValues("CN_Number");
                    SaveInputFile(filePath);
                    ResultDataTable = PreProcessorLoader.CreateTableSchema();
                }
                // Rows are loaded from the saved file into the schema built above; the summary
                // labels reflect exactly these rows.
                PreProcessorLoader.ReadData(ResultDataTable, filePath);
                PopulateSummary();
                // Old cell comments are cleared so only errors from this pass stay marked on the
                // grid.
                creditNotesSpreadSheet.ActiveSheet.Comments.Clear();
                creditNotesSpreadSheet.ActiveGrid.Invalidate();
                string message;
                if (!ValidateInputDataAndSetError(out message))
                {
                    // The ledger prompt appears only when at least one of the customer, sales,
                    // expense or tax lists is non-empty. Other validation failures go straight to
                    // the error message.
                    if ((invalidInputSalesPartyNameLedgers != null && invalidInputSalesPartyNameLedgers.Count() > 0) ||
                        (invalidInputSalesLedgers != null && invalidInputSalesLedgers.Count() > 0) ||
                        (invalidInputExpenseLedgers != null && invalidInputExpenseLedgers.Count() > 0) ||
                        (invalidInputTaxLedgers != null && invalidInputTaxLedgers.Count() > 0))
                    {
                        // Only the customer list is made distinct before its count is shown and
                        // ledgers are built from it.
                        invalidInputSalesPartyNameLedgers = invalidInputSalesPartyNameLedgers.Distinct().ToList();
                        if (MessageBox.Show($"{invalidInputSalesPartyNameLedgers.Count} customer(s) name, {invalidInputTaxLedgers.Count} tax(es) name, {invalidInputSalesLedgers.Count} sales ledgers and {invalidInputExpenseLedgers.Count} expense ledgers are not available in Tally. Do you want to create it?",
                            "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            // The GSTIN map is built only after the user agrees to create ledgers.
                            Dictionary<string, string> customerGstInSheetMap = PopulateCustomerGstInMapFromSheet();
                            // Each missing name becomes a ledger request under the parent group
                            // its list belongs to: customers under Sundry Debtors, sales names
                            // under Sales Accounts, expenses under Direct Expenses and taxes under
                            // Duties & Taxes. Only customers get a GSTIN, taken from the sheet by
                            // exact name, or empty when none was entered.
                            List<LedgerCreation> ledgers = invalidInputSalesPartyNameLedgers.Select(l => new LedgerCreation
                            {
                                Name = l,
                                Parent = "Sundry Debtors",
                                PartyGSTIN = customerGstInSheetMap != null && customerGstInSheetMap.ContainsKey(l) ? customerGstInSheetMap[l] : string.Empty
                            }).ToList();

                            ledgers = ledgers.Union(invalidInputSalesLedgers.Select(l => new LedgerCreation
                            {
                                Name = l,
                                Parent = "Sales Accounts",
                            })).ToList();

                            ledgers = ledgers.Union(invalidInputExpenseLedgers.Select(l => new LedgerCreation
                            {
                                Name = l,
                                Parent = "Direct Expenses",
                            })).ToList();

                            ledgers = ledgers.Union(invalidInputTaxLedgers.Select(l => new LedgerCreation
                            {
                                Name = l,
                                Parent = "Duties & Taxes",
                            })).ToList();

                            // The creation form opens without blocking and the run returns false.
                            // Validation resumes through the NewLedgerCreated handler once ledgers
                            // exist.
                            CreateNewLedgerForm createSalesPartyNameLedgersForm = new CreateNewLedgerForm(
                                uiHelper, EntityMetadata, ledgers);
                            createSalesPartyNameLedgersForm.NewLedgerCreated += CreateSalesPartyNameLedgersForm_NewLedgerCreated;
                            createSalesPartyNameLedgersForm.Show();
                            return false;
                        }
                    }
                    // Reached when the user declines creation or no ledger names are missing; the
                    // validation message is shown and false returned.
                    ShowErrorMessage(message, true);
                    return false;
                }
                if (showSuccessPopUp)
                {
                    ShowSuccessMessage("Verification process is completed successfully. No Error found.");
                }
                return true;
            }
            catch (BlankColumnNameException exception)
            {
                string exceptionDetail = "Blank column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionDetail);
                throw;
            }
            catch (DuplicateColumnException exception)
            {
                string exceptionDetail = "Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(exceptionDetail);
                throw;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while populating the result datatable. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// After new ledgers are created, reloads from the business layer only the ledger lists
        /// already present in ledgersMap, each under its existing key. It then refreshes the
        /// dropdowns and missing-name markers and re-runs ledger validation, so the grid reflects
        /// the new ledgers.
        /// </summary>
        private void CreateSalesPartyNameLedgersForm_NewLedgerCreated(object sender, EventArgs e)
        {
            try
            {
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
                if (ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["ExpenseLedgers"] = ledgerBL.GetAllExpenseLedgers();
                }
                if (ledgersMap.ContainsKey("TaxLedger"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["TaxLedger"] = ledgerBL.GetAllTaxesLedgers();
                }
                // The dropdowns are refreshed after the reload so they list the newly created
                // names.
                SetCustomerNameDropdownValues();
                SetSalesLedgerNameDropdownValues();
                SetTaxDropdownValues();
                SetExpenseDropdownValues();
                HighlightMissingCustomerNames();
                ValidationInputLedgers();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while reloading purchase party name ledgers after creating new ledgers successfully. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Marks each data row whose customer name matches no ledger in "SalesPartyNameLedgers"
        /// with a cell comment, and removes the comment from rows that now match.
        /// </summary>
        private void HighlightMissingCustomerNames()
        {
            try
            {
                int rowsCount = creditNotesSpreadSheet.ActiveGrid.RowCount;
                // An empty grid leaves all comments as they are.
                if (rowsCount == 0)
                {
                    return;
                }
                int columnCount = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int iColumn = 0; iColumn < columnCount; iColumn++)
                {
                    if ("Customer_Name".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[iColumn].DisplayText))
                    {
                        customerNameColumnIndex = iColumn + 1;
                    }
                }
                // The data rows are checked only when a "Customer_Name" header was found here or
                // in an earlier call.
                if (customerNameColumnIndex != -1)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < rowsCount; rowIndex++)
                    {
                        // Blank rows are skipped, not treated as the end of data, so later rows
                        // are still checked.
                        if (!creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank)
                        {
                            string customerName = creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].Value;
                            if (ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                            {
                                List<Ledger> ledgers = ledgersMap["SalesPartyNameLedgers"];
                                bool dataFound = false;
                                foreach (Ledger ledger in ledgers)
                                {
                                    // A blank customer name counts as found, so empty cells are
                                    // never marked. Names are compared upper-cased, so case
                                    // differences are ignored.
                                    if (string.IsNullOrWhiteSpace(customerName) || (ledger != null && !string.IsNullOrWhiteSpace(ledger.Name) && customerName.ToUpper().Equals(ledger.Name.ToUpper())))
                                    {
                                        dataFound = true;
                                        break;
                                    }
                                }
                                if (!dataFound)
                                {
                                    // The comment is attached to the customer name cell and the
                                    // cell repainted so the note shows.
                                    ITextBoxShape textBoxShape = creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].AddComment();
                                    textBoxShape.Text = "Ledger does not exists in tally.";
                                    creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerNameColumnIndex);
                                }
                                else
                                {
                                    // A matching name loses an earlier comment, which clears the
                                    // mark once the ledger has been created.
                                    if (creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].Comment != null)
                                    {
                                        creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].Comment.Remove();
                                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerNameColumnIndex);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while highlighting missing supplier names. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Adds to the template a dropdown list of expense ledger names for each column headed
        /// "Expenses / Income". The names sit on a hidden "EXPENSE_LEDGERS" sheet, and the template
        /// is saved back to CsvTemplateFilePath. Nothing happens when ledgersMap has no
        /// "ExpenseLedgers" key.
        /// </summary>
        private void SetExpenseDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    return;
                }
                List<int> expenseLedgerCoumnIndex = new List<int>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    IWorkbook workbook = application.Workbooks.Add(CsvTemplateFilePath);
                    IWorksheet worksheet = workbook.Worksheets[0];
                    if (creditNotesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        for (int iColumn = 1; iColumn < columnCount; iColumn++)
                        {
                            if ("Expenses / Income".ToUpper().Equals(worksheet.Range[1, iColumn].Value.ToUpper()))
                            {
                                expenseLedgerCoumnIndex.Add(iColumn);
                            }
                        }
                    }
                    foreach (int columnIndex in expenseLedgerCoumnIndex)
                    {
                        // The validation is placed on row actualDataStartRow - 1, one row above
                        // where data starts.
                        IDataValidation range = worksheet.Range[actualDataStartRow - 1, columnIndex].DataValidation;
                        List<string> names = ledgersMap["ExpenseLedgers"].Select(l => l.Name).ToList();
                        // The names are sorted so the dropdown lists them alphabetically.
                        names.Sort();
                        // The list sheet is created only once and reused by later columns and
                        // later calls.
                        if (workbook.Worksheets.Where(w => "EXPENSE_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("EXPENSE_LEDGERS");
                        }
                        IWorksheet worksheetExpenseLedger = workbook.Worksheets["EXPENSE_LEDGERS"];
                        // The sheet is cleared first so names removed from the ledger list do not
                        // linger. It is hidden so users see only the dropdown.
                        worksheetExpenseLedger.Clear();
                        worksheetExpenseLedger.Visibility = WorksheetVisibility.Hidden;
                        // With no names, the sheet is left empty and that column gets no list
                        // validation.
                        if (names.Count > 0)
                        {
                            IRange cell = worksheetExpenseLedger.Range;
                            int rowIndex = 0;
                            foreach (string name in names)
                            {
                                // Names are written down column A starting at row 1, so UsedRange
                                // covers exactly the list.
                                cell[++rowIndex, 1].Value = name;
                            }
                            range.AllowType = ExcelDataType.User;
                            range.DataRange = worksheetExpenseLedger.UsedRange;
                            // With the error box off, a value outside the list is not rejected
                            // with an error dialog; the prompt box still shows.
                            range.ShowErrorBox = false;
                            range.IsPromptBoxVisible = true;
                            range.ShowPromptBox = true;
                            range.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }

                    // The template is written back so later reads of CsvTemplateFilePath see the
                    // updated dropdowns.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting expense dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// Same as SetExpenseDropdownValues, but for columns headed "Duties and Taxes". It uses the
        /// "TaxLedger" names and a hidden "TAX_LEDGERS" sheet, and saves the template back to the
        /// same path.
        /// </summary>
        private void SetTaxDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("TaxLedger"))
                {
                    return;
                }
                List<int> taxLedgerCoumnIndex = new List<int>();
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    IWorkbook workbook = application.Workbooks.Add(CsvTemplateFilePath);
                    IWorksheet worksheet = workbook.Worksheets[0];
                    if (creditNotesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        for (int iColumn = 1; iColumn < columnCount; iColumn++)
                        {
                            if ("Duties and Taxes".ToUpper().Equals(worksheet.Range[1, iColumn].Value.ToUpper()))
                            {
                                taxLedgerCoumnIndex.Add(iColumn);
                            }
                        }
                    }
                    foreach (int columnIndex in taxLedgerCoumnIndex)
                    {
                        // As with expenses, the validation goes on the row just above
                        // actualDataStartRow.
                        IDataValidation range = worksheet.Range[actualDataStartRow - 1, columnIndex].DataValidation;
                        List<string> names = ledgersMap["TaxLedger"].Select(l => l.Name).ToList();
                        names.Sort();
                        if (workbook.Worksheets.Where(w => "TAX_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("TAX_LEDGERS");
                        }
                        IWorksheet worksheetTaxLedger = workbook.Worksheets["TAX_LEDGERS"];
                        // Cleared and hidden on every call so the tax list always matches the
                        // current "TaxLedger" entries.
                        worksheetTaxLedger.Clear();
                        worksheetTaxLedger.Visibility = WorksheetVisibility.Hidden;
                        if (names.Count > 0)
                        {
                            IRange cell = worksheetTaxLedger.Range;
                            int rowIndex = 0;
                            foreach (string name in names)
                            {
                                cell[++rowIndex, 1].Value = name;
                            }
                            range.AllowType = ExcelDataType.User;
                            range.DataRange = worksheetTaxLedger.UsedRange;
                            range.ShowErrorBox = false;
                            range.IsPromptBoxVisible = true;
                            range.ShowPromptBox = true;
                            range.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }

                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting supplier name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
    }
}
