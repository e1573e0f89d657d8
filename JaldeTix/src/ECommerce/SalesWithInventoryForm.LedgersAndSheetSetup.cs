/*
 * Prepares the sales-with-inventory spreadsheet form: it caches companies and ledger lists, writes
 * ledger dropdowns into the template workbook, applies numeric validation to grid cells, and
 * imports entities into the sheet. Ledger lists live in the shared ledgersMap under fixed string
 * keys; ClearRequiredLedgers empties them and PopulateRequiredLedgers refills only the keys that
 * are missing. The dropdown setters read ledgersMap, so they need PopulateRequiredLedgers to run
 * first. Columns are found by header text: row 0 of the grid holds group labels such as "Duties
 * and Taxes", and row 1 holds the column names. The workbook-loaded handler picks the first
 * worksheet as the active sheet, then runs the setup steps and the import.
 */
using BusinessEntity;
using BusinessLayer;
using log4net;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Utility;
using Syncfusion.XlsIO;
using ExcelDataType = Syncfusion.XlsIO.ExcelDataType;
using ExcelDataValidationComparisonOperator = Syncfusion.XlsIO.ExcelDataValidationComparisonOperator;
using IRange = Syncfusion.XlsIO.IRange;
using IWorksheet = Syncfusion.XlsIO.IWorksheet;
using IWorkbook = Syncfusion.XlsIO.IWorkbook;
using ExcelVersion = Syncfusion.XlsIO.ExcelVersion;
using TaxEntity = BusinessEntity.QuickBooks.TaxEntity;

namespace JaldeTix.ECommerce
{
    public partial class SalesWithInventoryForm : Form
    {
        /// <summary>
        /// One logger for the whole form type, used by every catch block below to record error
        /// details before rethrowing.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Returns the cached company whose CompanyName equals companyName exactly
        /// (case-sensitive), or null when none matches. It reads the companies field as it is, so
        /// GetCompanyList must have filled it first; a null companies list makes FirstOrDefault
        /// throw ArgumentNullException, which is logged and rethrown.
        /// </summary>
        private CompanyMaster GetCompanyMaster(string companyName)
        {
            try
            {
                // Calling Equals on companyName means a null companyName throws
                // NullReferenceException here rather than just matching nothing.
                return companies.FirstOrDefault(c => companyName.Equals(c.CompanyName));
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while getting company name. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                throw;
            }
        }

        /// <summary>
        /// Loads all companies through CompanyBL on first use and keeps them in the companies
        /// field, so later calls return the same list without a new query.
        /// </summary>
        private List<CompanyMaster> GetCompanyList()
        {
            try
            {
                // An empty list counts the same as null, so a company table that came back empty
                // is queried again on every call.
                if (companies == null || companies.Count == 0)
                {
                    ICompanyBL companyBL = new CompanyBL();
                    companies = companyBL.GetAllCompanies();
                }
                return companies;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting copany list. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Shows an error dialog. The caller's message is displayed only when showDetailException
        /// is true; otherwise the message is dropped and a fixed support text is shown instead.
        /// </summary>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                if (showDetailException)
                {
                    MessageBox.Show(message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // Default path: the caller's text does not reach the user, so detail meant for
                // diagnosis has to be logged by the caller.
                MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Shows an informational dialog titled "Success" with the given text and an OK button.
        /// </summary>
        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Removes the six cached ledger lists from ledgersMap so the next PopulateRequiredLedgers
        /// call fetches all of them again. Keys that are already absent are skipped, so calling
        /// this twice does no harm.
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
            catch(Exception ex)
            {
                _logger.Error("Exception while clearing required ledgers. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fills ledgersMap with the six ledger lists from LedgerBL, one query per key. It only
        /// queries keys that are absent, so a list already cached stays as it is until
        /// ClearRequiredLedgers removes it. The dropdown setters index ledgersMap directly and
        /// would throw KeyNotFoundException if this had not run.
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                // One LedgerBL instance serves all six lookups in this call.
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
            catch (Exception ex)
            {
                _logger.Error("Exception while populating party names. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Writes a Sales_Ledger_Name dropdown into the template workbook file. It opens the file
        /// at CsvTemplateFilePath with XlsIO, finds the header in the row above actualDataStartRow,
        /// and fills a hidden SALES_LEDGERS sheet with sorted ledger names. It then points the
        /// column's list validation at that sheet and saves over the same file. The file is saved
        /// even when the column is not found, in which case it is unchanged apart from the resave.
        /// </summary>
        private void SetSalesLedgerNameDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    // Sets the default version for workbooks this engine creates, before the
                    // template is opened.
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);

                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];

                    // The validated rows run from actualDataStartRow to the form grid's row count.
                    // The grid's row count bounds rows in the template file, so the template and
                    // the grid are expected to share a row layout.
                    int rangeStartRow = actualDataStartRow;
                    int rangeEndRow = salesWithInventorySpreadSheet.ActiveGrid.RowCount;

                    int salesLedgerNameColumnIndex = -1;
                    if (rangeEndRow > 0)
                    {
                        // Header search starts at column 1, because XlsIO ranges are 1-based. It
                        // stops at the first case-insensitive match of "Sales_Ledger_Name".
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        for (int column = 1; column < columnCount; column++)
                        {
                            string columnName = worksheet.Range[actualDataStartRow - 1, column].Value;
                            if ("Sales_Ledger_Name".ToUpper().Equals(columnName.ToUpper()))
                            {
                                salesLedgerNameColumnIndex = column;
                                break;
                            }
                        }
                    }
                    // -1 means no header matched, or the grid had no rows, and in that case no
                    // validation is added.
                    if (salesLedgerNameColumnIndex != -1)
                    {
                        IDataValidation dataValidation = worksheet.Range[rangeStartRow, salesLedgerNameColumnIndex, rangeEndRow, salesLedgerNameColumnIndex].DataValidation;
                        // Reads the cached sales ledger names, which PopulateRequiredLedgers or
                        // the new-ledger handler must have loaded, and sorts them so the dropdown
                        // lists them alphabetically.
                        List<string> partyNames = ledgersMap["SalesLedger"].Select(l => l.Name).ToList();
                        partyNames.Sort();
                        // Creates the list sheet only when it is absent, then clears it. Reopening
                        // the template therefore reuses the same sheet and drops names from an
                        // earlier run instead of adding to them.
                        var salesLedgers = workbook.Worksheets.Where(w => "SALES_LEDGERS".Equals(w.Name));
                        if (salesLedgers.Count() == 0)
                        {
                            workbook.Worksheets.Create("SALES_LEDGERS");
                        }
                        IWorksheet partyWorksheet = workbook.Worksheets["SALES_LEDGERS"];
                        partyWorksheet.Clear();
                        // The sheet is hidden so users see only the dropdown; its cells still act
                        // as the list source.
                        partyWorksheet.Visibility = WorksheetVisibility.Hidden;

                        // With no names, the list sheet is left empty and no list validation is
                        // attached to the column.
                        if (partyNames.Count > 0)
                        {
                            IRange partyCell = partyWorksheet.Range;
                            int rowIndex = 0;
                            foreach (var partyName in partyNames)
                            {
                                // Names go into column A starting at row 1 (pre-increment). For
                                // example, three names fill A1:A3, and UsedRange then covers
                                // exactly those cells.
                                partyCell[++rowIndex, 1].Value = partyName;

                            }
                            // A user-list validation whose source is the hidden sheet's used range
                            // turns each target cell into a dropdown of those names.
                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = partyWorksheet.UsedRange;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            // With the error box off, Excel does not block values outside the
                            // list, so a name that has no ledger yet can still be typed.
                            dataValidation.ShowErrorBox = false;
                        }
                    }
                    // Saves back to the path it was opened from, so the dropdown lives in the
                    // template file on disk, not in the on-screen grid.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting customer name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Does the same as SetSalesLedgerNameDropdownValues, but for the Customer_Name column. It
        /// uses the ledgersMap["SalesPartyNameLedgers"] list and a hidden sheet named
        /// SALES_PARTYNAME_LEDGERS, then saves back over CsvTemplateFilePath.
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

                    // Sets automatic calculation on the workbook before it is saved, so formulas
                    // in the template recalculate when it is opened.
                    workbook.CalculationOptions.CalculationMode = ExcelCalculationMode.Automatic;

                    int rangeStartRow = actualDataStartRow;
                    int rangeEndRow = salesWithInventorySpreadSheet.ActiveGrid.RowCount;

                    int customerNameColumnIndex = -1;
                    if (rangeEndRow > 0)
                    {
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        for (int column = 1; column < columnCount; column++)
                        {
                            string columnName = worksheet.Range[actualDataStartRow - 1, column].Value;
                            // Headers are compared case-insensitively. Only the first column whose
                            // header matches is used; the search stops at the break.
                            if ("Customer_Name".ToUpper().Equals(columnName.ToUpper()))
                            {
                                customerNameColumnIndex = column;
                                break;
                            }
                        }
                    }
                    if (customerNameColumnIndex != -1)
                    {
                        IDataValidation dataValidation = worksheet.Range[rangeStartRow, customerNameColumnIndex, rangeEndRow, customerNameColumnIndex].DataValidation;
                        // The names are sorted here with OrderBy, the same order the sales ledger
                        // dropdown gets from List.Sort.
                        List<string> partyNames = ledgersMap["SalesPartyNameLedgers"].Select(l => l.Name).OrderBy(l => l).ToList();
                        var partyLedgers = workbook.Worksheets.Where(w => "SALES_PARTYNAME_LEDGERS".Equals(w.Name));
                        if (partyLedgers.Count() == 0)
                        {
                            workbook.Worksheets.Create("SALES_PARTYNAME_LEDGERS");
                        }
                        IWorksheet partyWorksheet = workbook.Worksheets["SALES_PARTYNAME_LEDGERS"];
                        partyWorksheet.Clear();
                        partyWorksheet.Visibility = WorksheetVisibility.Hidden;

                        // An empty party list leaves the hidden sheet cleared and attaches no
                        // dropdown to Customer_Name.
                        if (partyNames.Count > 0)
                        {
                            IRange partyCell = partyWorksheet.Range;
                            int rowIndex = 0;
                            foreach (var partyName in partyNames)
                            {
                                partyCell[++rowIndex, 1].Value = partyName;

                            }
                            dataValidation.AllowType = ExcelDataType.User;
                            // The dropdown source is the used range of the hidden sheet, which is
                            // column A from row 1 to the last name written.
                            dataValidation.DataRange = partyWorksheet.UsedRange;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ShowErrorBox = false;
                        }
                    }
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting customer name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Runs after a new ledger is created elsewhere. It reloads the cached ledger lists that
        /// are already present, so lists not yet loaded stay unloaded, and the rounding-off list is
        /// never refreshed here. It then rebuilds the customer dropdown in the template and re-runs
        /// both missing-name highlights, so cells that now match a ledger are evaluated again.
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
                if (ledgersMap.ContainsKey("TaxLedger"))
                {
                    ILedgerBL taxLedgerBL = new LedgerBL();
                    ledgersMap["TaxLedger"] = taxLedgerBL.GetAllTaxesLedgers();
                }
                if (ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ILedgerBL expenseLedgerBL = new LedgerBL();
                    ledgersMap["ExpenseLedgers"] = expenseLedgerBL.GetAllExpenseLedgers();
                }
                // The refresh must come before this call, because the dropdown is built from
                // ledgersMap["SalesPartyNameLedgers"]. Only the customer dropdown is rebuilt here;
                // the Sales_Ledger_Name dropdown in the template is left as it was.
                SetCustomerNameDropdownValues();
                HighlightMissingSalesLedgerName();
                HighlightMissingCustomerName();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while reloading purchase party name ledgers after creating new ledgers successfully. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Adds decimal-only validation to the numeric cells of the on-screen grid. It finds the
        /// Total, Inventory_Amount, Inventory_Qty, Inventory_Rate and Discount columns by their
        /// names in row 1. It stops with a detailed error dialog if any of the five is still -1. It
        /// then validates every cell from Inventory_Amount through Total, plus the quantity, rate
        /// and discount columns, from actualDataStartRow to the last grid row.
        /// </summary>
        private void SetLedgersColumnDataType()
        {
            try
            {
                int lastRowIndex = salesWithInventorySpreadSheet.ActiveGrid.RowCount;
                // A sheet with no used rows has no headers to search, so nothing is validated.
                if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                // The loop index is 0-based over row-1 cells, and adding 1 stores the 1-based
                // column index that Range[row, column] expects. For example, "Total" as the 8th
                // cell (index 7) is stored as 8.
                int columnCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    if("Total".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        totalColumnIndex = columnIndex + 1;
                    }
                    if("Inventory_Amount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryAmountColumnIndex = columnIndex + 1;
                    }
                    if("Inventory_Qty".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryQtyColumnIndex = columnIndex + 1;
                    }
                    if("Inventory_Rate".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        inventoryRateColumnIndex = columnIndex + 1;
                    }
                    if("Discount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        discountColumnIndex = columnIndex + 1;
                    }
                }
                // The checks run in a fixed order, so only the first missing column is reported
                // per call, and no validation is applied until all five resolve.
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
                // Covers every column from Inventory_Amount to Total inclusive, including any tax
                // or expense columns between them. If Total lies left of Inventory_Amount, the
                // range is empty and these columns get no validation.
                for (int columnIndex = inventoryAmountColumnIndex; columnIndex <= totalColumnIndex; columnIndex++)
                {
                    // The upper bound RowCount + 1 is exclusive, so rows from actualDataStartRow
                    // through RowCount inclusive are covered.
                    for (int rowIndex = actualDataStartRow; rowIndex < lastRowIndex + 1; rowIndex++)
                    {
                        IDataValidation amountDataValidation = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DataValidation;
                        amountDataValidation.AllowType = ExcelDataType.Decimal;
                        amountDataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        amountDataValidation.ErrorBoxTitle = "Error";
                        // The Stop style rejects a non-numeric entry outright rather than only
                        // warning.
                        amountDataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        amountDataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        // A lower bound of decimal.MinValue admits any decimal, negatives
                        // included, so the rule only enforces that the entry is numeric.
                        amountDataValidation.FirstFormula = decimal.MinValue.ToString();
                        amountDataValidation.ShowPromptBox = true;
                    }
                }
                if (inventoryQtyColumnIndex != -1)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < lastRowIndex + 1; rowIndex++)
                    {
                        IDataValidation amountDataValidation = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryQtyColumnIndex].DataValidation;
                        amountDataValidation.AllowType = ExcelDataType.Decimal;
                        amountDataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        amountDataValidation.ErrorBoxTitle = "Error";
                        amountDataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        amountDataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        amountDataValidation.FirstFormula = decimal.MinValue.ToString();
                        amountDataValidation.ShowPromptBox = true;
                    }
                }
                if (inventoryRateColumnIndex != -1)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < lastRowIndex + 1; rowIndex++)
                    {
                        IDataValidation amountDataValidation = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, inventoryRateColumnIndex].DataValidation;
                        amountDataValidation.AllowType = ExcelDataType.Decimal;
                        amountDataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        amountDataValidation.ErrorBoxTitle = "Error";
                        amountDataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        amountDataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        amountDataValidation.FirstFormula = decimal.MinValue.ToString();
                        amountDataValidation.ShowPromptBox = true;
                    }
                }
                // Discount is the only column limited to zero or more, so a negative discount is
                // rejected while negative amounts elsewhere are allowed.
                if (discountColumnIndex != -1)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < lastRowIndex + 1; rowIndex++)
                    {
                        IDataValidation amountDataValidation = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, discountColumnIndex].DataValidation;
                        amountDataValidation.AllowType = ExcelDataType.Decimal;
                        amountDataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        amountDataValidation.ErrorBoxTitle = "Error";
                        amountDataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        amountDataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        amountDataValidation.FirstFormula = decimal.Zero.ToString();
                        amountDataValidation.ShowPromptBox = true;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting ledger columns data type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Runs the invoice-date and ledger-column validation only when the grid has at least one
        /// row. The date validation runs first, so a missing numeric column aborts only the second
        /// step.
        /// </summary>
        private void SetDataTypeOnSheet()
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
                _logger.Error("Exception while setting data type on sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Handles the spreadsheet control's workbook-loaded event. It makes the first worksheet
        /// the active sheet and sets its maximum row count before the grid-dependent setup runs.
        /// Any exception is logged in full, and the user gets only the generic error dialog; the
        /// exception is not rethrown out of the event.
        /// </summary>
        private void salesWithInventorySpreadSheet_WorkbookLoaded(object sender, Syncfusion.Windows.Forms.Spreadsheet.Helpers.WorkbookLoadedEventArgs args)
        {
            try
            {
                if (salesWithInventorySpreadSheet.Workbook != null && salesWithInventorySpreadSheet.Workbook.Worksheets != null && salesWithInventorySpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    // The setup steps below read ActiveSheet and ActiveGrid, so the active sheet
                    // is chosen first.
                    salesWithInventorySpreadSheet.ActiveSheet = salesWithInventorySpreadSheet.Workbook.Worksheets[0];
                    SetSheetMaxRowCount();
                }
                // The setup steps run only when the workbook has at least one grid. Their order
                // matters: validation and cell events are attached before the imported rows are
                // loaded.
                if (args.GridCollection != null && args.GridCollection.Count > 0)
                {
                    ResetStatusColumnBackColor();
                    SetDataTypeOnSheet();
                    SetCellEvents();
                    SetNumberFormat();
                    LoadSalesWithInventoryEntities();
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Excetpion while handling workbook loaded event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                // Passing false means the dialog shows the fixed support text; the detailed
                // message only reaches the log.
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Returns the 1-based column index just after the last column whose row-0 label is "Duties
        /// and Taxes". Example: labels at 0-based indexes 5 and 6 store 7 and return 8. With no
        /// such label it returns 0, and with no used rows it returns -1.
        /// </summary>
        private int GetLastTaxLedgerIndex()
        {
            try
            {
                int lastExpenseLedgerIndex = -1;
                if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return lastExpenseLedgerIndex;
                }
                int columnCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    if("Duties and Taxes".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[columnIndex].DisplayText))
                    {
                        lastExpenseLedgerIndex = columnIndex + 1;
                    }
                }
                return lastExpenseLedgerIndex + 1;
            }
            catch (Exception ex)
            {
                _logger.Error("Excpetion while getting last tax ledger index. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Works like GetLastTaxLedgerIndex, but looks for the "Expenses / Income" group label. It
        /// returns the 1-based index after the last expense column, 0 when there is none, and -1
        /// for an empty sheet.
        /// </summary>
        private int GetLastExpenseLedgerIndex()
        {
            try
            {
                int lastExpenseLedgerIndex = -1;
                if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return lastExpenseLedgerIndex;
                }
                int columnCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for(int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    if("Expenses / Income".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[columnIndex].DisplayText))
                    {
                        lastExpenseLedgerIndex = columnIndex + 1;
                    }
                }
                return lastExpenseLedgerIndex + 1;
            }
            catch (Exception ex)
            {
                _logger.Error("Excpetion while getting last expense ledger index. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Maps each tax column's name, read from row 1, to its 1-based column index, for every
        /// column whose row-0 label is "Duties and Taxes". If two tax columns share a name, the
        /// later column's index wins. An empty sheet yields an empty map.
        /// </summary>
        private Dictionary<string, int> GetTaxColumnsInSheet()
        {
            try
            {
                Dictionary<string, int> taxColumns = new Dictionary<string, int>();
                if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return taxColumns;
                }
                int columnCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    if ("Duties and Taxes".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[columnIndex].DisplayText))
                    {
                        taxColumns[salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText] = columnIndex + 1;
                    }
                }
                return taxColumns;
            }
            catch (Exception ex)
            {
                _logger.Error("Excetpion while getting all tax columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Maps each expense column's name from row 1 to its 1-based column index, for columns
        /// whose row-0 label is "Expenses / Income". Duplicate names keep the rightmost index, and
        /// an empty sheet yields an empty map.
        /// </summary>
        private Dictionary<string, int> GetExpenseColumnsInSheet()
        {
            try
            {
                Dictionary<string, int> expenseColumns = new Dictionary<string, int>();
                if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return expenseColumns;
                }
                int columnCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    if ("Expenses / Income".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[columnIndex].DisplayText))
                    {
                        expenseColumns[salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText] = columnIndex + 1;
                    }
                }
                return expenseColumns;
            }
            catch (Exception ex)
            {
                _logger.Error("Excetpion while getting all expense columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Places the imported entities. When their count is below the grid's row count, they are
        /// written into the current sheet after any missing tax and expense columns are added.
        /// Otherwise a separate import sheet is generated and the user is offered the chance to
        /// open it. With a null or empty entity list, nothing happens.
        /// </summary>
        private void LoadSalesWithInventoryEntities()
        {
            try
            {
                if (SalesWithInventoryEntities != null && SalesWithInventoryEntities.Any())
                {
                    if (SalesWithInventoryEntities.Count < salesWithInventorySpreadSheet.ActiveGrid.RowCount)
                    {
                        _logger.Info("Start importing the sales with inventory data.");
                        // Adding the missing columns comes before each GetXColumnsInSheet scan, so
                        // the scan reads the sheet after the additions.
                        Dictionary<string, int> missingExpenseLedgersInSheet = AddMissingExpenseLedgerColumns();
                        Dictionary<string, int> expenseColumnIndexes = GetExpenseColumnsInSheet();
                        Dictionary<string, int> missingTaxLedgersInSheet = AddMissingTaxLedgerColumns();
                        Dictionary<string, int> taxColumnIndexes = GetTaxColumnsInSheet();
                        // Merges the scanned indexes into the returned maps. For a name present in
                        // both, the index read from the sheet overwrites the one from the add
                        // step.
                        foreach (var taxColumnIndex in taxColumnIndexes.Keys)
                        {
                            missingTaxLedgersInSheet[taxColumnIndex] = taxColumnIndexes[taxColumnIndex];
                        }
                        foreach (var expenseColumn in expenseColumnIndexes.Keys)
                        {
                            missingExpenseLedgersInSheet[expenseColumn] = expenseColumnIndexes[expenseColumn];
                        }
                        PopulateSalesWithInventoryFromImportedData(missingTaxLedgersInSheet, missingExpenseLedgersInSheet);
                    }
                    else
                    {
                        string fileToBeUploaded = GenerateSheetToImportData();
                        if (MessageBox.Show("Sales With Inventory Import Sheet is successfully created at " + fileToBeUploaded + ".. Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                        {
                            // Opens the generated file with the program the shell associates with
                            // its type.
                            Process.Start(fileToBeUploaded);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                _logger.Error("Excetpion while loading sales with inventory entities. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Lists the distinct tax names used by the imported entities that have no column under
        /// "Duties and Taxes" yet. Null entities, null tax entries and blank names are skipped, and
        /// each name appears once, in order of first occurrence. The match against existing columns
        /// is exact and case-sensitive.
        /// </summary>
        private List<string> GetMissingTaxLedgerColumns()
        {
            try
            {
                // Only the header names are needed here, so the column indexes are dropped.
                List<string> taxColumns = GetTaxColumnsInSheet().Keys.ToList();
                List<string> missingExpenseColumns = new List<string>();
                foreach (var salesWithInventoryEntity in SalesWithInventoryEntities)
                {
                    if (salesWithInventoryEntity != null && salesWithInventoryEntity.TaxEntities != null && salesWithInventoryEntity.TaxEntities.Any())
                    {
                        foreach (TaxEntity taxEntity in salesWithInventoryEntity.TaxEntities)
                        {
                            if (taxEntity != null && !string.IsNullOrWhiteSpace(taxEntity.TaxName) && !taxColumns.Contains(taxEntity.TaxName)
                                && !missingExpenseColumns.Contains(taxEntity.TaxName))
                            {
                                missingExpenseColumns.Add(taxEntity.TaxName);
                            }
                        }
                    }
                }
                return missingExpenseColumns;
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while getting missing tax ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Lists the distinct expense ledger names used by the imported entities that have no
        /// "Expenses / Income" column yet. It skips nulls and blank names, keeps first-seen order,
        /// and compares names exactly.
        /// </summary>
        private List<string> GetMissingExpenseLedgerColumns()
        {
            try
            {
                List<string> expenseColumns = GetExpenseColumnsInSheet().Keys.ToList();
                List<string> missingExpenseColumns = new List<string>();
                foreach (var salesWithInventoryEntity in SalesWithInventoryEntities)
                {
                    if (salesWithInventoryEntity != null && salesWithInventoryEntity.ExpenseEntities != null && salesWithInventoryEntity.ExpenseEntities.Any())
                    {
                        foreach (ExpenseEntity expenseEntity in salesWithInventoryEntity.ExpenseEntities)
                        {
                            if (expenseEntity != null && !string.IsNullOrWhiteSpace(expenseEntity.ExpenseLedgerName) && !expenseColumns.Contains(expenseEntity.ExpenseLedgerName)
                                && !missingExpenseColumns.Contains(expenseEntity.ExpenseLedgerName))
                            {
                                missingExpenseColumns.Add(expenseEntity.ExpenseLedgerName);
                            }
                        }
                    }
                }
                return missingExpenseColumns;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting missing expense ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
