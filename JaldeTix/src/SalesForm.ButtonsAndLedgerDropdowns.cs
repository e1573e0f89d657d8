/*
 * Builds the sales template's Excel dropdowns, caches the company and ledger lists, and handles
 * the Verify, Upload and Reset buttons of the sales form. Ledger lists are stored in the shared
 * ledgersMap under fixed string keys; PopulateRequiredLedgers must fill them before
 * SetTaxDropdownValues or SetSalesLedgerNameDropdownValues run, or those methods return without
 * doing anything, and ClearRequiredLedgers removes them so they are fetched again. Upload first
 * checks the company match, then validates the grid into ResultDataTable. It then validates,
 * preprocesses and uploads each row still marked NotStarted. Finally it writes each row's status
 * back into the grid and exports the table to a timestamped CSV.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.QuickBooks;
using BusinessLayer;
using JaldeTix.Helper.Interface;
using JaldeTix.Helper;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Forms.Tools;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PreProcessorLoader.Interface;
using PreProcessorLoader;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator.Interface;
using PreProcessorUploader.Validator;
using PreProcessorUploader;
using Utility;
using global::Utility.ExceptionHelper;
using log4net;
using System.Drawing;

namespace JaldeTix
{
    public partial class SalesForm : Form
    {
        #region Custom Methods
        /// <summary>
        /// Adds a dropdown of tax ledger names to the template's "Duties and Taxes" columns and
        /// saves the template back to CsvTemplateFilePath. The names are written to a hidden sheet,
        /// and the dropdown's list points at that sheet's used range.
        /// </summary>
        private void SetTaxDropdownValues()
        {
            try
            {
                // Without a TaxLedger entry there is no list to offer, so the template is left
                // untouched.
                if (!ledgersMap.ContainsKey("TaxLedger"))
                {
                    return;
                }
                var dropDownColumnIndexes = new List<int>();

                // The template is opened from disk and is only changed by the SaveAs at the end,
                // so an exception before that point leaves the file as it was. The using block
                // disposes the engine on both paths.
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];

                    // Code for Getting the column indexes. START

                    if (salesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columnCount = worksheet.UsedRange.Columns.Count();

                        // Matches header cells in row 1 against the target text, ignoring case.
                        // The whole header must be equal, not merely contain the text.
                        for (int columnIndex = 1; columnIndex < columnCount; columnIndex++)
                        {
                            if ("Duties and Taxes".ToUpper().Equals(worksheet.Range[1, columnIndex].Value.ToUpper()))
                            {
                                dropDownColumnIndexes.Add(columnIndex);
                            }
                        }
                    }

                    // Code for Getting the column indexes. END

                    // Applying drop down functionality for columns. START
                    foreach (var dropDownColumnIndex in dropDownColumnIndexes)
                    {
                        // The validation is attached to the single cell in row actualDataStartRow
                        // - 1 of each matched column.
                        IDataValidation dataValidation =
                            worksheet.Range[actualDataStartRow - 1, dropDownColumnIndex].DataValidation;

                        var taxLedgers = ledgersMap["TaxLedger"].Select(l => l.Name).ToList();
                        taxLedgers.Sort();

                        // The list sheet is created only once, so the second matched column and
                        // later ones reuse the sheet that the first one created.
                        var existingWorksheetCount =
                            workbook.Worksheets.Where(w => "TAX_LEDGERS".Equals(w.Name)).Count();

                        if (existingWorksheetCount == 0)
                        {
                            workbook.Worksheets.Create("TAX_LEDGERS");
                        }

                        IWorksheet ledgerTaxSheet = workbook.Worksheets["TAX_LEDGERS"];
                        // Clearing before refilling means a shorter ledger list never leaves old
                        // names below the new ones.
                        ledgerTaxSheet.Clear();
                        ledgerTaxSheet.Visibility = WorksheetVisibility.Hidden;

                        // With no tax ledgers, the hidden sheet still exists but is empty, and the
                        // cell gets no list validation.
                        if (taxLedgers.Count > 0)
                        {
                            IRange ledgerRange = ledgerTaxSheet.Range;
                            int index = 0;

                            foreach (var tax in taxLedgers)
                            {
                                // The pre-increment makes the first name land in row 1. For
                                // example, three names fill A1:A3, so UsedRange on the next lines
                                // becomes exactly A1:A3.
                                ledgerRange[++index, 1].Value = tax;
                            }

                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = ledgerTaxSheet.UsedRange;
                            // With the error box off, Excel accepts a typed value that is not in
                            // the list instead of rejecting it.
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }

                    // Applying drop down functionality for columns. END

                    workbook.SaveAs(CsvTemplateFilePath);
                }


            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting supplier name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Lazily loads the companies into the companies field. A null or empty cache triggers a
        /// fetch, so a source that returns no companies is queried again on every call.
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
                _logger.Error("Exception while getting copany list. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Delegates the company comparison to uiHelper using EntityMetadata. Failures are logged
        /// and rethrown, so the button handlers' catch blocks decide what the user sees.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return uiHelper.IsTallyAndPririRaCompanyMatch(EntityMetadata);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Checks the company match first and stops with a detailed message if it fails. Otherwise
        /// it sets the default voucher type and validates the grid without uploading anything.
        /// </summary>
        private void btnVerify_Click(object sender, EventArgs e)
        {
            try
            {
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", true);
                    return;
                }
                SetDefaultVoucherType();
                PopulateResultDataTableAndValidateData(true);
            }
            catch (BlankColumnNameException ex)
            {
                // The two specific catches show their own text because they pass true. The general
                // catch passes nothing, so the user sees the generic support message while the log
                // keeps the detail. C# requires these specific catches to stay above the general
                // one.
                _logger.Error("Blank column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                ShowErrorMessage("Sales sheet has blank header. Header Index: " + ex.ColumnIndex.ToString(), true);
            }
            catch (DuplicateColumnException ex)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                ShowErrorMessage("Sales sheet has duplicate header: " + ex.ColumnName, true);
            }
            catch (Exception ex)
            {
                string errorMsg = "Exception while verifying the input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMsg);
                ShowErrorMessage(errorMsg);
            }
        }

        /// <summary>
        /// Runs the full upload. It checks the company match, builds and validates ResultDataTable,
        /// and stops quietly if validation returns false or with a message if no rows remain. Each
        /// pending row is then uploaded, the results are written back to the grid, and a result CSV
        /// is exported.
        /// </summary>
        private void btnUpload_Click(object sender, EventArgs e)
        {
            try
            {
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", true);
                    return;
                }
                if (!PopulateResultDataTableAndValidateData())
                {
                    return;
                }

                if (ResultDataTable.Rows.Count == 0)
                {
                    ShowErrorMessage("No data found to upload. Kindly enter valid data.", true);
                    return;
                }

                ShowProgressBar("Upload", ResultDataTable.Rows.Count);

                // SaveAndClearTemplateFile runs only when SalesEntities is null or holds no items.
                if (SalesEntities == null || !SalesEntities.Any())
                {
                    SaveAndClearTemplateFile();
                }

                // The result file goes under AppDataFolder\Output. Its name follows the pattern
                // day, month, year, underscore, hour, minute, second, then .csv, so uploads made
                // in different seconds get different files.
                string inputResultFilePath = Path.Combine(AppDataFolder, "Output");
                string inputResultFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                inputResultFilePath = Path.Combine(inputResultFilePath, inputResultFileName);

                int rowNum = 1;

                foreach (DataRow row in ResultDataTable.Rows)
                {
                    _logger.Info(string.Format("*****************START PROCESSING ROW #{0}***********************", rowNum));
                    // Validation runs on every row before the status check. The Status read on the
                    // next line is therefore whatever the row holds after Validate.
                    Validator.Validate(row, EntityMetadata);
                    // Only rows whose Status is exactly "NotStarted" are processed. Any other
                    // value is skipped, and the progress bar does not advance for that row.
                    if (!"NotStarted".Equals(row["Status"].ToString()))
                    {
                        _logger.Info(string.Format("*****************ROW #{0} IS ALREADY PROCEED. SKIPPING THE PROCESSING.***********************", rowNum));
                        continue;
                    }
                    // Preprocessing is optional. If SetPreProcessors has not run, the row is
                    // uploaded as validated, although Validator above is called without a null
                    // check.
                    if (PreProcessorUploader != null)
                    {
                        _logger.Info("Start Preprocessing the row.");
                        PreProcessorUploader.Process(row);
                        _logger.Info("Successfull preprocessed the row.");
                    }
                    Upload(row);
                    IncrementProgressBarValue(1);
                    _logger.Info(string.Format("*****************END PROCESSING ROW #{0}***********************", rowNum));
                    rowNum++;
                }

                int successCount;
                int failedCount;

                // Must run after the loop so that every row's final Status and StatusComments are
                // copied into the grid.
                PopulateUploadStatusDetails(out successCount, out failedCount);

                // The export writes the whole ResultDataTable, skipped rows included, with their
                // current status columns.
                uiHelper.Export(inputResultFilePath, ResultDataTable);

                if (MessageBox.Show("Upload Completed!.\n" +
                    "Result CSV is also generated at " + inputResultFilePath + ". Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    // Opens the exported CSV with the program the system associates with the file.
                    Process.Start(inputResultFilePath);
                }
            }
            catch (BlankColumnNameException ex)
            {
                _logger.Error("Blank column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                ShowErrorMessage("Sales sheet has blank header. Header Index: " + ex.ColumnIndex.ToString(), true);
            }
            catch (DuplicateColumnException ex)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                ShowErrorMessage("Sales sheet has duplicate header: " + ex.ColumnName, true);
            }
            catch (Exception ex)
            {
                string errorMsg = "Exception while uploading the file. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMsg);
                ShowErrorMessage(errorMsg);
            }
        }
        /// <summary>
        /// Reloads the grid from BaseCsvTemplateFilePath, which is a different path from the
        /// CsvTemplateFilePath that the dropdown methods rewrite. Edits made in the grid since the
        /// last save are replaced.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                salesSpreadSheet.Open(BaseCsvTemplateFilePath);
            }
            catch (Exception ex)
            {
                string errorMsg = "Exception while resetting the sales spread sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMsg);
                ShowErrorMessage(errorMsg);
            }
        }
        /// <summary>
        /// Copies each ResultDataTable row's status and comments into the grid and counts the
        /// outcomes. Table row i goes to sheet row actualDataStartRow + i. For example, with
        /// actualDataStartRow 3, the first table row fills sheet row 3 and the second fills row 4.
        /// This relies on the table keeping the grid's row order with no gaps.
        /// </summary>
        private void PopulateUploadStatusDetails(out int successCount, out int failedCount)
        {
            try
            {
                int rowIndex = actualDataStartRow;
                // The out parameters are set at the top because C# requires them to be assigned
                // before the method returns. If the method throws, the catch rethrows and the
                // counts are never read.
                successCount = 0;
                failedCount = 0;

                foreach (DataRow row in ResultDataTable.Rows)
                {
                    var status = row["Status"].ToString();
                    salesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value = status;
                    salesSpreadSheet.ActiveSheet.Range[rowIndex, statusCommentsColumnIndex].Value = row["StatusComments"].ToString();

                    // Only the exact text "Failed" gets a red fill. Every other status, including
                    // "NotStarted", is shown green and counted as a success below.
                    salesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Color = "Failed".Equals(status) ? Color.Red : Color.Green;
                    salesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Font.Color = ExcelKnownColors.White;
                    salesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    salesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.FillPattern = ExcelPattern.Solid;

                    // The values are written to the sheet model, so the grid cells are invalidated
                    // to make the grid repaint them.
                    salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusColumnIndex);
                    salesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusCommentsColumnIndex);

                    rowIndex++;

                    if ("Failed".Equals(status))
                    {
                        failedCount++;
                    }
                    else
                    {
                        successCount++;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating the upload status details. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Removes the six ledger lists that PopulateRequiredLedgers fills. The next populate call
        /// then fetches all of them again instead of keeping the cached ones.
        /// </summary>
        private void ClearRequiredLedgers()
        {
            try
            {
                if (ledgersMap.ContainsKey("TaxLedger"))
                {
                    ledgersMap.Remove("TaxLedger");
                }

                if (ledgersMap.ContainsKey("SalesAndExpenseLedger"))
                {
                    ledgersMap.Remove("SalesAndExpenseLedger");
                }

                if (ledgersMap.ContainsKey("SalesLedger"))
                {
                    ledgersMap.Remove("SalesLedger");
                }

                if (ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    ledgersMap.Remove("SalesPartyNameLedgers");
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
                _logger.Error("Exception while clearing required ledgers. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fetches only the ledger lists whose key is missing, so lists already in ledgersMap are
        /// kept. Call ClearRequiredLedgers first to force a refresh. The key strings must match the
        /// ones read by the dropdown methods, for example "TaxLedger" and "SalesLedger".
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                ILedgerBL ledgerBL = new LedgerBL();

                if (!ledgersMap.ContainsKey("TaxLedger"))
                {
                    ledgersMap["TaxLedger"] = ledgerBL.GetAllTaxesLedgers();
                }

                if (!ledgersMap.ContainsKey("SalesAndExpenseLedger"))
                {
                    ledgersMap["SalesAndExpenseLedger"] = ledgerBL.GetAllSalesLedgerNames();
                }

                if (!ledgersMap.ContainsKey("SalesLedger"))
                {
                    ledgersMap["SalesLedger"] = ledgerBL.GetSalesLedgerNames();
                }

                if (!ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    ledgersMap["SalesPartyNameLedgers"] = ledgerBL.GetSalesLedgerForPartyName();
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
                _logger.Error("Exception while populating required ledgers. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Works the same way as SetTaxDropdownValues but uses the SalesLedger list. It targets
        /// columns whose header is exactly "Sales", ignoring case, and uses the hidden sheet
        /// SALES_LEDGERS. It also saves the template back to CsvTemplateFilePath.
        /// </summary>
        private void SetSalesLedgerNameDropdownValues()
        {
            try
            {
                // With no SalesLedger entry, the method returns before opening the template.
                if (!ledgersMap.ContainsKey("SalesLedger"))
                {
                    return;
                }

                var dropDownColumnIndexes = new List<int>();

                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];

                    // Code for Getting the column indexes. START

                    if (salesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columnCount = worksheet.UsedRange.Columns.Count();

                        for (int columnIndex = 1; columnIndex < columnCount; columnIndex++)
                        {
                            // A header such as "Sales Ledger" does not match, because the whole
                            // header text is compared.
                            if ("Sales".ToUpper().Equals(worksheet.Range[1, columnIndex].Value.ToUpper()))
                            {
                                dropDownColumnIndexes.Add(columnIndex);
                            }
                        }
                    }

                    // Code for Getting the column indexes. END

                    // Applying drop down functionality for columns. START
                    foreach (var dropDownColumnIndex in dropDownColumnIndexes)
                    {
                        IDataValidation dataValidation =
                            worksheet.Range[actualDataStartRow - 1, dropDownColumnIndex].DataValidation;

                        var salesLedgerNames = ledgersMap["SalesLedger"].Select(l => l.Name).ToList();
                        salesLedgerNames.Sort();

                        // The sheet is created on the first matched column and then cleared and
                        // refilled for each later one.
                        var existingWorksheetCount =
                            workbook.Worksheets.Where(w => "SALES_LEDGERS".Equals(w.Name)).Count();

                        if (existingWorksheetCount == 0)
                        {
                            workbook.Worksheets.Create("SALES_LEDGERS");
                        }

                        IWorksheet ledgerSheet = workbook.Worksheets["SALES_LEDGERS"];
                        ledgerSheet.Clear();
                        ledgerSheet.Visibility = WorksheetVisibility.Hidden;

                        if (salesLedgerNames.Count > 0)
                        {
                            IRange ledgerRange = ledgerSheet.Range;
                            int index = 0;

                            foreach (var customerName in salesLedgerNames)
                            {
                                // Names start in row 1 of column A, so UsedRange covers exactly
                                // the written names.
                                ledgerRange[++index, 1].Value = customerName;
                            }

                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = ledgerSheet.UsedRange;
                            // Values typed outside the list are accepted. No ErrorStyle is set
                            // here, unlike in the tax dropdown.
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                        }
                    }

                    // Applying drop down functionality for columns. END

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
        /// Writes the grid's current content to the given path. Failures are logged and rethrown to
        /// the caller.
        /// </summary>
        private void SaveInputFile(string inputFilePath)
        {
            try
            {
                salesSpreadSheet.SaveAs(inputFilePath);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Creates the loader from EntityMetadata and inputLedgers, along with the uploader and
        /// validator used by btnUpload_Click. It must run before an upload, because the upload loop
        /// calls Validator.Validate without a null check.
        /// </summary>
        private void SetPreProcessors()
        {
            try
            {
                PreProcessorLoader = new SalesPreProcessorLoader(EntityMetadata, inputLedgers);
                PreProcessorUploader = new SalesPreProcessorUploader(EntityMetadata);
                Validator = new SalesValidator();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting pre processors. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// When showDetailException is false, the given message is not shown; the user sees a
        /// generic support message instead. Callers therefore pass true only for text meant for the
        /// user.
        /// </summary>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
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
                _logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion
    }
}
