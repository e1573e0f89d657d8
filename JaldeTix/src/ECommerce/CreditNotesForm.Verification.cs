/*
 * Checks the credit-note spreadsheet before import and offers to create ledgers that are missing.
 * PopulateResultDataTableAndValidateData drives the run: it saves the grid as the company
 * template, reads the ledger names placed under group headings in the CSV template, and writes the
 * grid to a timestamped CSV. It then lets the preprocessor loader build, validate and fill
 * ResultDataTable, summarises the totals and validates the rows. If ledgers are missing, a
 * CreateNewLedgerForm is opened, and its NewLedgerCreated event reloads ledgersMap, rebuilds the
 * dropdown sheets in the CSV template and re-marks missing names. The form fields ledgersMap,
 * inputLedgers, the invalid ledger lists, the column indexes and actualDataStartRow are shared
 * across these steps.
 */
using BusinessEntity;
using BusinessLayer;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using log4net;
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
using Utility.Interface;
using BusinessEntity.Interface;
using PreProcessorLoader.Interface;
using System.Xml.Linq;

namespace JaldeTix.ECommerce
{
    public partial class CreditNotesForm:Form
    {
        #region Private Variables


        #endregion

        #region Input Tax Ledgers

        /// <summary>
        /// Set input tax ledgers
        /// </summary>
        private void SetInputTaxLedgers()
        {
            try
            {
                // The scan reads the CSV template file, not the grid. Row 1 holds a group heading
                // and row 2 the ledger name under it. The grid row count only decides whether the
                // scan runs at all; with an empty grid an empty list is still stored.
                List<string> inputTaxLedgers = new List<string>();

                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorksheet sheet = application.Workbooks[0].Worksheets[0];

                    if (creditNotesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columnsCount = sheet.UsedRange.Columns.Count();

                        for (int columnIndex = 1; columnIndex <= columnsCount; columnIndex++)
                        {
                            // Both sides are upper-cased, so the match ignores case: a heading of
                            // "duties and taxes" counts. More than one column may match, and each
                            // adds its own row-2 name.
                            if ("Duties and Taxes".ToUpper().Equals(sheet.Range[1, columnIndex].Value.ToUpper()))
                            {
                                inputTaxLedgers.Add(sheet.Range[2, columnIndex].Value);
                            }
                        }
                    }

                    // Indexer assignment replaces the list from any earlier verification run
                    // instead of adding to it.
                    inputLedgers["Duties and Taxes"] = inputTaxLedgers;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting input tax ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // Rethrowing keeps the original stack. PopulateResultDataTableAndValidateData
                // catches it again, logs it a second time and rethrows.
                throw;
            }
        }
        #endregion

        #region input sales ledgers

        /// <summary>
        /// set input sales ledgers
        /// </summary>
        private void SetInputSalesLedgers()
        {
            try
            {
                // Same template scan as SetInputTaxLedgers, but it collects row-2 names from
                // columns whose row-1 heading is "Sales", ignoring case.
                List<string> inputSalesLedgers = new List<string>();

                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorksheet sheet = application.Workbooks[0].Worksheets[0];

                    if (creditNotesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columnsCount = sheet.UsedRange.Columns.Count();

                        for (int columnIndex = 1; columnIndex <= columnsCount; columnIndex++)
                        {
                            if ("Sales".ToUpper().Equals(sheet.Range[1, columnIndex].Value.ToUpper()))
                            {
                                inputSalesLedgers.Add(sheet.Range[2, columnIndex].Value);
                            }
                        }
                    }

                    // Replaces the "Sales" entry on each run, so names removed from the template
                    // do not linger.
                    inputLedgers["Sales"] = inputSalesLedgers;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting input purchase ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Get company master by company name
        /// </summary>
        /// <param name="companyName"></param>
        /// <returns></returns>
        private CompanyMaster GetCompanyMaster(string companyName)
        {
            try
            {
                // Returns null when no company matches. The match is case-sensitive because it
                // uses string.Equals on the raw names. A null companyName throws inside the lambda
                // once the list has an element; the exception is logged and rethrown.
                return companies.FirstOrDefault(c => companyName.Equals(c.CompanyName));
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while getting company name. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                throw;
            }
        }

        private Ledger GetSalesLedgerByName(string name)
        {
            try
            {
                // Lookup ignores case by lower-casing both names, and returns null when nothing
                // matches. If the "SalesPartyNameLedgers" key is absent, the indexer throws; that
                // is logged and rethrown.
                return ledgersMap["SalesPartyNameLedgers"].FirstOrDefault(s => name.ToLower().Equals(s.Name.ToLower()));
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while getting purchase ledger for name. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                throw;
            }
        }

        /// <summary>
        /// Save template file to folder
        /// </summary>
        private void SaveTemplateFile()
        {
            try
            {
                // The folder is created first so SaveAs has a destination. Any failure here is
                // only logged, so verification carries on with whatever template file already
                // exists.
                this.fileUtility.CreateFolder(CompanyTemplateFolderPath);

                this.creditNotesSpreadSheet.SaveAs(CompanyTemplateFilePath);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving template file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Trim column values
        /// </summary>
        private void TrimColumnValues(string columnName)
        {
            try
            {
                // An empty sheet or a blank column name leaves every cell untouched.
                if (this.creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                if (string.IsNullOrWhiteSpace(columnName))
                {
                    return;
                }

                // Header names come from row 1. Grid columns here are zero-based, while Range is
                // one-based.
                int columnCount = this.creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int columnIndex = -1;

                // Only "Customer_Name", "Invoice_Number" and "CN_Number" are recognised; any other
                // name leaves columnIndex at -1 and nothing is trimmed. Example: "CN_Number" found
                // at Columns[3] gives Range column 4.
                for (int i = 0; i < columnCount; i++)
                {
                    if (columnName.Equals("Customer_Name"))
                    {
                        if ("Customer_Name".Equals(this.creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            columnIndex = i + 1;
                            break;
                        }
                    }

                    if (columnName.Equals("Invoice_Number"))
                    {
                        if ("Invoice_Number".Equals(this.creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            columnIndex = i + 1;
                            break;
                        }
                    }

                    if (columnName.Equals("CN_Number"))
                    {
                        if ("CN_Number".Equals(this.creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            columnIndex = i + 1;
                            break;
                        }
                    }
                }

                if (columnIndex != -1)
                {
                    int rowCount = creditNotesSpreadSheet.ActiveGrid.RowCount;

                    // The loop runs from actualDataStartRow up to and including rowCount. It stops
                    // at the first row that is blank across all header columns, so rows after a
                    // blank gap are not trimmed.
                    for (int rowIndex = this.actualDataStartRow; rowIndex < (rowCount + 1); rowIndex++)
                    {
                        if (this.creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank)
                        {
                            break;
                        }

                        string cellData = this.creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;

                        if (cellData != null)
                        {
                            // The display text is trimmed and written back as the value, so
                            // leading and trailing spaces vanish from matching and export.
                            // InvalidateCell repaints just that cell.
                            this.creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = cellData.Trim();

                            this.creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while triming inventory name. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                // Unlike most methods here, errors are shown to the user and not rethrown, so
                // verification continues with untrimmed values.
                this.ShowErrorMessage(exceptionMessage, false);
            }
        }

        /// <summary>
        /// Populate summary data
        /// </summary>
        private void PopulateSummary()
        {
            try
            {
                if (this.ResultDataTable != null)
                {
                    // The record count covers every row in the table, including rows whose Total
                    // is blank.
                    this.lblTotalRecord.Text = "Total Records: " + this.ResultDataTable.Rows.Count.ToString();

                    // The total stays 0 when the table has no "Total" column, and the label then
                    // shows 0 formatted as currency.
                    decimal totalAmount = 0;

                    if (this.ResultDataTable.Columns.Contains("Total"))
                    {
                        foreach (DataRow ResultRow in this.ResultDataTable.Rows)
                        {
                            decimal value;
                            // Blank or unparsable totals are skipped without error. For example,
                            // "100.50", "" and "abc" sum to 100.50. Parsing follows the current
                            // culture.
                            if (ResultRow["Total"] != null && !string.IsNullOrWhiteSpace(ResultRow["Total"].ToString()) && decimal.TryParse(ResultRow["Total"].ToString(), out value))
                            {
                                totalAmount = totalAmount + value;
                            }
                        }
                    }

                    // Currency formatting is delegated to stringUtility, so the label follows
                    // whatever local format it produces.
                    string totalAmountStringValue = this.stringUtility.GetLocalCurrencyData(totalAmount);
                    this.lblTotalAmount.Text = "Total Amount: " + totalAmountStringValue;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating summary. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }


        /// <summary>
        /// populates customer name as key and customer gst as value
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> PopulateCustomerGstInMapFromSheet()
        {
            try
            {
                Dictionary<string, string> customerGstInMap = new Dictionary<string, string>();
                int rowCount = creditNotesSpreadSheet.ActiveGrid.RowCount;

                // Both column indexes are form fields set here from the row-1 headers, using i + 1
                // for one-based Range access. If a header is absent, the check below relies on
                // whatever value the field already held.
                if (rowCount > 0)
                {
                    int columnCount = this.creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                    {
                        if ("Customer_Name".Equals(this.creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                        {
                            this.customerNameColumnIndex = columnIndex + 1;
                        }
                        else if ("Customer_GSTIN".Equals(this.creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                        {
                            this.customerGstInColumnIndex = columnIndex + 1;
                        }
                    }
                }

                if (customerGstInColumnIndex != -1 && customerNameColumnIndex != -1)
                {
                    int columnsCount = this.creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                    // Data rows are read from actualDataStartRow up to but not including rowCount,
                    // stopping at the first fully blank row.
                    for (int index = this.actualDataStartRow; index < rowCount; index++)
                    {
                        if (this.creditNotesSpreadSheet.ActiveSheet.Range[index, 1, index, columnsCount].IsBlank)
                        {
                            break;
                        }

                        string sales = this.creditNotesSpreadSheet.ActiveSheet.Range[index, this.customerNameColumnIndex].Value;
                        string gstIn = this.creditNotesSpreadSheet.ActiveSheet.Range[index, this.customerGstInColumnIndex].Value;

                        // A row is used only when it has both a customer name and a GSTIN; rows
                        // missing either add nothing.
                        if (!string.IsNullOrWhiteSpace(sales) == true && !string.IsNullOrWhiteSpace(gstIn) == true)
                        {
                            // Keys are the raw cell values and are case-sensitive. When the same
                            // customer appears twice, the later row's GSTIN wins.
                            customerGstInMap[sales] = gstIn;
                        }
                    }
                }

                return customerGstInMap;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating customer GSTIN map from Sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }


        /// <summary>
        /// populate result datatable and validate data
        /// </summary>
        /// <param name="showSuccessPopUp"></param>
        /// <returns></returns>
        private bool PopulateResultDataTableAndValidateData(bool showSuccessPopUp)
        {
            try
            {
                // Validation indexes are reset before anything reads the sheet, so errors from an
                // earlier run cannot point at the wrong cells.
                this.ResetRowAndColumnValidationIndex();

                // The grid is saved as the company template before the steps below read templates
                // and the input file.
                SaveTemplateFile();

                // The invalid ledger lists are emptied so the counts checked after validation come
                // only from this run.
                invalidInputSalesPartyNameLedgers.Clear();
                invalidInputSalesLedgers.Clear();
                invalidInputTaxLedgers.Clear();
                invalidInputExpenseLedgers.Clear();
                invalidInputRoundingOffLedgers.Clear();

                // These calls read group headings from the CSV template into inputLedgers, which
                // the checks below can compare against.
                SetInputSalesLedgers();
                SetInputTaxLedgers();
                SetInputExpenseLedgers();
                SetInputRoundingOffLedgers();

                // The input copy goes under AppDataFolder\Input with a
                // day-month-year_hour-minute-second name. Two runs in the same second write to the
                // same file.
                string inputFolderPath = Path.Combine(this.AppDataFolder, "Input");
                
                string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                inputFolderPath = Path.Combine(inputFolderPath, fileName);
                SaveInputFile(inputFolderPath);

                // The metadata file path must be set before SetPreProcessors and the loader calls,
                // so they work on this copy.
                this.EntityMetadata.FilePath = inputFolderPath;

                this.SetPreProcessors();

                // The table is created with schema only, so ValidateInput can check the columns
                // before any data is read. On failure the message is shown and the method returns
                // false.
                this.ResultDataTable = this.PreProcessorLoader.CreateTableSchema();

                string errorMessage;
                if (!this.PreProcessorLoader.ValidateInput(ResultDataTable, out errorMessage))
                {
                    this.ShowErrorMessage(errorMessage, true);
                    return false;
                }

                // Only when a success popup is requested are the three key columns trimmed. The
                // input file is then rewritten so ReadData sees the trimmed values, and the schema
                // is rebuilt so the table starts empty.
                if (showSuccessPopUp)
                {
                    this.TrimColumnValues("Customer_Name");
                    this.TrimColumnValues("Invoice_Number");
                    this.TrimColumnValues("CN_Number");
                    this.SaveInputFile(inputFolderPath);
                    this.ResultDataTable = this.PreProcessorLoader.CreateTableSchema();
                }

                // The table is filled from the CSV copy, not from the live grid.
                this.PreProcessorLoader.ReadData(ResultDataTable, inputFolderPath);

                this.PopulateSummary();

                // Clearing comments, if added previously
                this.creditNotesSpreadSheet.ActiveSheet.Comments.Clear();
                // Notes from an earlier run are removed before validation, so only problems from
                // this run remain marked.
                this.creditNotesSpreadSheet.ActiveGrid.Invalidate();

                string validationErrorMessage;
                if (!this.ValidateInputDataAndSetError(out validationErrorMessage))
                {
                    // The prompt appears only when customer, sales, expense or tax ledgers are
                    // missing. Missing rounding-off ledgers alone lead straight to the error
                    // message below.
                    if ((invalidInputSalesPartyNameLedgers != null && invalidInputSalesPartyNameLedgers.Count() > 0) ||
                        (invalidInputSalesLedgers != null && invalidInputSalesLedgers.Count() > 0) ||
                        (invalidInputExpenseLedgers != null && invalidInputExpenseLedgers.Count() > 0) ||
                        (invalidInputTaxLedgers != null && invalidInputTaxLedgers.Count() > 0))
                    {
                        // Only the customer names are de-duplicated; the other lists are counted
                        // as they stand.
                        this.invalidInputSalesPartyNameLedgers = this.invalidInputSalesPartyNameLedgers.Distinct().ToList();

                        // Answering No falls through to the general validation error message.
                        if (MessageBox.Show(string.Format("{0} customer(s) name, {1} tax(es) name, {2} sales ledgers and {3} expense ledgers are not available in Tally. Do you want to create it?", this.invalidInputSalesPartyNameLedgers.Count, this.invalidInputTaxLedgers.Count, this.invalidInputSalesLedgers.Count, this.invalidInputExpenseLedgers.Count), "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            Dictionary<string, string> customerGstInSheetMap = this.PopulateCustomerGstInMapFromSheet();

                            // Each missing customer becomes a request under "Sundry Debtors". Its
                            // GSTIN comes from the sheet, or is left empty when the sheet has none
                            // for that exact name.
                            IEnumerable<LedgerCreation> ledgerCreations = this.invalidInputSalesPartyNameLedgers.Select(l => new LedgerCreation() { Name = l, Parent = "Sundry Debtors", PartyGSTIN = (customerGstInSheetMap != null && customerGstInSheetMap.ContainsKey(l)) ? customerGstInSheetMap[l] : string.Empty });
                            // Union drops any request equal to one already in the list, so
                            // customer requests stay ahead of sales, expense and tax requests in
                            // the form.
                            ledgerCreations = ledgerCreations.ToList().Union(this.invalidInputSalesLedgers.Select(l => new LedgerCreation() { Name = l, Parent = "Sales Accounts" }));
                            // Missing expense ledgers are requested under "Direct Expenses" and
                            // are appended after the sales requests.
                            ledgerCreations = ledgerCreations.ToList().Union(this.invalidInputExpenseLedgers.Select(l => new LedgerCreation() { Name = l, Parent = "Direct Expenses" }));
                            // Missing tax ledgers are requested under "Duties & Taxes" and come
                            // last.
                            ledgerCreations = ledgerCreations.ToList().Union(this.invalidInputTaxLedgers.Select(l => new LedgerCreation() { Name = l, Parent = "Duties & Taxes" }));

                            // The creation form is modeless, and the method returns false at once.
                            // Refreshing after ledgers are created happens in the event handler,
                            // not here.
                            CreateNewLedgerForm createNewLedgerForm = new CreateNewLedgerForm(this.uiHelper, this.EntityMetadata, ledgerCreations.ToList());
                            createNewLedgerForm.NewLedgerCreated += this.CreateSalesPartyNameLedgersForm_NewLedgerCreated;
                            createNewLedgerForm.Show();
                            return false;
                        }
                    }

                    this.ShowErrorMessage(validationErrorMessage, true);
                    return false;
                }

                // True is returned only after schema checks, data validation and any
                // missing-ledger prompt have all passed.
                if (showSuccessPopUp)
                {
                    this.ShowSuccessMessage("Verification process is completed successfully. No Error found.");
                }

                return true;
            }
            catch (BlankColumnNameException ex)
            {
                // Column problems are logged with their own message and then rethrown, so the
                // caller still sees the specific exception type.
                string exceptionMessage = "Blank column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                throw;
            }
            catch (DuplicateColumnException ex)
            {
                string exceptionMessage = "Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure is logged and rethrown unchanged.
                _logger.Error("Exception while populating the result datatable. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reload purchase party name ledgers after creating new ledgers successfully
        /// </summary>
        private void CreateSalesPartyNameLedgersForm_NewLedgerCreated(object sender, EventArgs e)
        {
            // Each ledger list is reloaded only if its key is already in ledgersMap, so this
            // handler never adds new keys. A new LedgerBL is created for every reload.
            try
            {
                if (this.ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    this.ledgersMap["SalesPartyNameLedgers"] = ledgerBL.GetSalesLedgerForPartyName();
                }

                if (this.ledgersMap.ContainsKey("SalesLedger"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    this.ledgersMap["SalesLedger"] = ledgerBL.GetSalesLedgerNames();
                }

                if (this.ledgersMap.ContainsKey("SalesAndExpenseLedger"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    this.ledgersMap["SalesAndExpenseLedger"] = ledgerBL.GetAllSalesLedgerNames();
                }
                if (this.ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    this.ledgersMap["ExpenseLedgers"] = ledgerBL.GetAllExpenseLedgers();
                }
                if (this.ledgersMap.ContainsKey("TaxLedger"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    this.ledgersMap["TaxLedger"] = ledgerBL.GetAllTaxesLedgers();
                }

                // The dropdown setters write fresh name lists into the CSV template, so the
                // dropdowns now include the newly created ledgers.
                this.SetCustomerNameDropdownValues();
                this.SetSalesLedgerNameDropdownValues();
                this.SetTaxDropdownValues();
                this.SetExpenseDropdownValues();

                // Missing-name marks are then refreshed against the reloaded lists.
                this.HighlightMissingCustomerNames();
                this.ValidationInputLedgers();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while reloading purchase party name ledgers after creating new ledgers successfully. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Highlight missing customer names
        /// </summary>
        private void HighlightMissingCustomerNames()
        {
            try
            {
                // An empty grid returns at once and leaves any existing comments in place.
                int rowCount = this.creditNotesSpreadSheet.ActiveGrid.RowCount;

                if (rowCount == 0)
                {
                    return;
                }

                int columnsCount = this.creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                // The name column is found by the "Supplier_Name" header. If no header matches,
                // customerNameColumnIndex keeps its earlier value.
                for (int i = 0; i < columnsCount; i++)
                {
                    if ("Supplier_Name".Equals(this.creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        this.customerNameColumnIndex = i + 1;
                    }
                }

                if (customerNameColumnIndex != -1)
                {
                    // Blank rows are skipped rather than ending the loop, and the last row checked
                    // is rowCount - 1.
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount; rowIndex++)
                    {
                        if (!this.creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnsCount].IsBlank)
                        {
                            var purchasePartyLedgerName = this.creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].Value;

                            if (ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                            {
                                var purchasePartyNameLedgers = ledgersMap["SalesPartyNameLedgers"];
                                bool exists = false;

                                foreach (var purchasePartyNameLedger in purchasePartyNameLedgers)
                                {
                                    // A blank name cell counts as found, so empty cells never get
                                    // a note. Otherwise the match ignores case by upper-casing
                                    // both names.
                                    if (string.IsNullOrWhiteSpace(purchasePartyLedgerName) || purchasePartyNameLedger != null && !string.IsNullOrWhiteSpace(purchasePartyNameLedger.Name) && purchasePartyLedgerName.ToUpper().Equals(purchasePartyNameLedger.Name.ToUpper()))
                                    {
                                        exists = true;
                                        break;
                                    }
                                }

                                if (exists == false)
                                {
                                    // A name with no matching ledger gets a cell note. A matched
                                    // name loses any note left from before, so fixed cells clear
                                    // on re-check.
                                    this.creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                                    this.creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerNameColumnIndex);
                                }
                                else if (this.creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].Comment != null)
                                {
                                    this.creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].Comment.Remove();
                                    this.creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerNameColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing supplier names. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Set expense dropdown values
        /// </summary>
        private void SetExpenseDropdownValues()
        {
            try
            {
                // Without loaded expense ledgers the template is left unchanged.
                if (!this.ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    return;
                }

                List<int> expenseLedgerNameIndexex = new List<int>();

                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet sheet = workbook.Worksheets[0];

                    // Every template column headed "Expenses / Income", ignoring case, gets the
                    // same dropdown.
                    if (creditNotesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columnsCount = sheet.UsedRange.Columns.Count();

                        for (int columnIndex = 1; columnIndex <= columnsCount; columnIndex++)
                        {
                            if ("Expenses / Income".ToUpper().Equals(sheet.Range[1, columnIndex].Value.ToUpper()))
                            {
                                expenseLedgerNameIndexex.Add(columnIndex);
                            }
                        }
                    }

                    foreach (int columnIndex in expenseLedgerNameIndexex)
                    {
                        // The validation sits on one cell, in the row just above
                        // actualDataStartRow. For example, if that value is 3, the dropdown lands
                        // on row 2, the row the SetInput methods read ledger names from.
                        IDataValidation validation = sheet.Range[(this.actualDataStartRow - 1), columnIndex].DataValidation;

                        // The names are sorted so the dropdown is alphabetical. The list is
                        // rebuilt for each matching column with the same content.
                        List<string> expenseLedgerNames = this.ledgersMap["ExpenseLedgers"].Select(l => l.Name).ToList();

                        expenseLedgerNames.Sort();

                        // The hidden list sheet is created only once. It is cleared on every pass,
                        // so it holds exactly the current names starting at A1.
                        if (workbook.Worksheets.Where(w => "EXPENSE_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("EXPENSE_LEDGERS");
                        }

                        IWorksheet worksheet1 = workbook.Worksheets["EXPENSE_LEDGERS"];
                        worksheet1.Clear();
                        worksheet1.Visibility = WorksheetVisibility.Hidden;

                        // With no names, the sheet is left cleared and hidden, and no validation
                        // is set on that cell.
                        if (expenseLedgerNames.Count > 0)
                        {
                            var range = worksheet1.Range;
                            int i = 0;
                            foreach (string expenseLedgerName in expenseLedgerNames)
                            {
                                range[++i, 1].Value = expenseLedgerName;
                            }

                            validation.AllowType = ExcelDataType.User;
                            // The dropdown source is the used range of the hidden sheet, so it
                            // covers exactly the names just written.
                            validation.DataRange = worksheet1.UsedRange;
                            // With the error box off, typed values that are not in the list are
                            // still accepted.
                            validation.ShowErrorBox = false;
                            validation.IsPromptBoxVisible = true;
                            validation.ShowPromptBox = true;
                            validation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }

                    // The workbook is written back to the template path that the SetInput methods
                    // and the other dropdown setters load, so later runs see these dropdowns.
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
        /// Set tax dropdown values
        /// </summary>
        private void SetTaxDropdownValues()
        {
            try
            {
                // Same approach as SetExpenseDropdownValues. It uses the "TaxLedger" list, columns
                // headed "Duties and Taxes", and a hidden "TAX_LEDGERS" sheet.
                if (!this.ledgersMap.ContainsKey("TaxLedger"))
                {
                    return;
                }

                List<int> taxLedgerNameIndexex = new List<int>();

                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet sheet = workbook.Worksheets[0];

                    if (creditNotesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columnsCount = sheet.UsedRange.Columns.Count();

                        for (int columnIndex = 1; columnIndex <= columnsCount; columnIndex++)
                        {
                            if ("Duties and Taxes".ToUpper().Equals(sheet.Range[1, columnIndex].Value.ToUpper()))
                            {
                                taxLedgerNameIndexex.Add(columnIndex);
                            }
                        }
                    }

                    foreach (int columnIndex in taxLedgerNameIndexex)
                    {
                        // As with expenses, only the cell one row above actualDataStartRow gets
                        // the dropdown.
                        IDataValidation validation = sheet.Range[(this.actualDataStartRow - 1), columnIndex].DataValidation;

                        List<string> taxLedgerNames = this.ledgersMap["TaxLedger"].Select(l => l.Name).ToList();

                        taxLedgerNames.Sort();

                        if (workbook.Worksheets.Where(w => "TAX_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("TAX_LEDGERS");
                        }

                        IWorksheet worksheet1 = workbook.Worksheets["TAX_LEDGERS"];
                        // The sheet is cleared before refilling, so tax ledgers that no longer
                        // exist drop out of the list.
                        worksheet1.Clear();
                        worksheet1.Visibility = WorksheetVisibility.Hidden;

                        if (taxLedgerNames.Count > 0)
                        {
                            var range = worksheet1.Range;
                            int i = 0;
                            foreach (string taxLedgerName in taxLedgerNames)
                            {
                                range[++i, 1].Value = taxLedgerName;
                            }

                            validation.AllowType = ExcelDataType.User;
                            validation.DataRange = worksheet1.UsedRange;
                            validation.ShowErrorBox = false;
                            validation.IsPromptBoxVisible = true;
                            validation.ShowPromptBox = true;
                            validation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }

                    // Saving here overwrites the template on disk, including any change made by
                    // SetExpenseDropdownValues earlier in the same refresh.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting supplier name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
