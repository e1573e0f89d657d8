/*
 * Prepares the debit-notes spreadsheet. On form load it edits the template workbook at
 * CsvTemplateFilePath with XlsIO, adding hidden list sheets and dropdown validations for
 * suppliers, rounding-off ledgers, purchase ledgers and nature of return, and then opens that file
 * in debitNotesSpreadSheet. Each dropdown setter loads the template, changes it and saves it back
 * to the same path, so the setters run one after another and each sees the changes of the one
 * before. Later helpers work on the open grid instead: they find columns by header text in row 1
 * and store the 1-based indexes in shared form fields, then apply date and decimal validation,
 * number formats and status colours. Most methods log and rethrow, but the progress-bar helpers
 * only log.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using JaldeTix;
using log4net;
using Newtonsoft.Json;
using PreProcessorLoader.Interface;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator.Interface;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Syncfusion.XlsIO;
using MessageBox = System.Windows.Forms.MessageBox;

namespace JaldeTix
{
    public partial class DebitNotesForm : Form
    {

        /// <summary>
        /// Adds a list dropdown to the supplier column of the template, fed by the
        /// PurchasePartyNameLedgers entry of ledgersMap. Without that entry the method returns
        /// before touching the file, so the template is neither changed nor saved again.
        /// </summary>
        private void SetSupplierNameDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    return;
                }

                using (var excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    // Workbooks.Add with a path loads the saved template as the workbook to edit,
                    // so earlier setters' sheets and validations are present here.
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];

                    // The row count comes from the grid, not from the template file. It decides
                    // whether the header scan runs and which row is the last one to get the
                    // validation.
                    int totalRows = debitNotesSpreadSheet.ActiveGrid.RowCount;
                    int supplierNameColumnIndex = -1;

                    if (totalRows > 0)
                    {
                        int totalColumns = worksheet.UsedRange.Columns.Count();
                        // XlsIO ranges are 1-based, so the scan starts at column 1. It compares
                        // against the header row just above actualDataStartRow, ignoring case, and
                        // keeps only the first match.
                        for (int i = 1; i < totalColumns; i++)
                        {
                            if ("Supplier_Name".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, i].Value.ToUpper()))
                            {
                                supplierNameColumnIndex = i;
                                break;
                            }
                        }
                    }

                    if (supplierNameColumnIndex != -1)
                    {
                        // The validation covers the column from the first data row down to
                        // totalRows. For example, a data start of 3 and 50 grid rows gives rows 3
                        // to 50.
                        IDataValidation dataValidation = worksheet.Range[actualDataStartRow, supplierNameColumnIndex, totalRows, supplierNameColumnIndex].DataValidation;
                        List<string> ledgerNamesList = ledgersMap["PurchasePartyNameLedgers"].Select(l => l.Name).ToList();
                        // List.Sort uses the default string comparer, so the dropdown lists the
                        // names alphabetically.
                        ledgerNamesList.Sort();

                        // An existing list sheet is reused. It is cleared first so that no names
                        // remain from an earlier run.
                        if (workbook.Worksheets.Where(w => "PURCHASE_PARTYNAME_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("PURCHASE_PARTYNAME_LEDGERS");
                        }

                        IWorksheet hiddenWorksheet = workbook.Worksheets["PURCHASE_PARTYNAME_LEDGERS"];
                        hiddenWorksheet.Clear();
                        hiddenWorksheet.Visibility = WorksheetVisibility.Hidden;

                        if (ledgerNamesList.Count > 0)
                        {
                            IRange range = hiddenWorksheet.Range;
                            int cellCount = 0;
                            foreach (string ledger in ledgerNamesList)
                            {
                                // Names go into column A from row 1 down, one per row, so the
                                // sheet's used range is exactly the list.
                                range[++cellCount, 1].Value = ledger;
                            }

                            // A User-type validation with a DataRange gives an in-cell list.
                            // Because the error box is off, typed values that are not in the list
                            // are still accepted.
                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = hiddenWorksheet.UsedRange;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ShowErrorBox = false;
                        }
                    }

                    // Saving over the template is what lets the grid show the dropdown when
                    // DebitNotesForm_Load opens the file.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception e)
            {
                // The error is logged and rethrown, so DebitNotesForm_Load catches it and skips
                // the setup steps that follow this call.
                _logger.Error("Exception while setting supplier name dropdown values. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Adds the rounding-off ledger dropdown to every column whose row-1 header is "Rounding
        /// Off", ignoring case. The list comes from the PurchaseRoundingOffLedgers entry of
        /// ledgersMap; without that entry the template is left untouched.
        /// </summary>
        private void SetRoundingOffDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("PurchaseRoundingOffLedgers"))
                {
                    return;
                }

                List<int> roundOffColumnIndexList = new List<int>();

                using (var excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];

                    if (debitNotesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int totalColumns = worksheet.UsedRange.Columns.Count();
                        for (int i = 1; i < totalColumns; i++)
                        {
                            // Unlike the supplier scan, this one reads row 1 and keeps every
                            // matching column instead of stopping at the first.
                            if ("Rounding Off".ToUpper().Equals(worksheet.Range[1, i].Value.ToUpper()))
                            {
                                roundOffColumnIndexList.Add(i);
                            }
                        }
                    }

                    foreach (int roundOffColumnIndex in roundOffColumnIndexList)
                    {
                        // Only one cell per matching column gets the validation: the cell in the
                        // row above actualDataStartRow.
                        IDataValidation dataValidation = worksheet.Range[actualDataStartRow - 1, roundOffColumnIndex].DataValidation;
                        List<string> ledgerNamesList = ledgersMap["PurchaseRoundingOffLedgers"].Select(l => l.Name).ToList();
                        ledgerNamesList.Sort();

                        // The list sheet is created if needed, then cleared and refilled on each
                        // pass, so every matching column ends up sharing the same sorted list.
                        if (workbook.Worksheets.Where(w => "PURCHASE_ROUNDING_OFF_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("PURCHASE_ROUNDING_OFF_LEDGERS");
                        }

                        IWorksheet hiddenWorksheet = workbook.Worksheets["PURCHASE_ROUNDING_OFF_LEDGERS"];
                        hiddenWorksheet.Clear();
                        hiddenWorksheet.Visibility = WorksheetVisibility.Hidden;

                        if (ledgerNamesList.Count > 0)
                        {
                            IRange range = hiddenWorksheet.Range;
                            int cellCount = 0;
                            foreach (string ledgerName in ledgerNamesList)
                            {
                                range[++cellCount, 1].Value = ledgerName;
                            }

                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = hiddenWorksheet.UsedRange;
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }

                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting expense dropdown values. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Adds the purchase ledger dropdown to each column whose row-1 header is "Purchase",
        /// ignoring case. The list comes from the PurchaseLedger entry of ledgersMap.
        /// </summary>
        private void SetPurchaseLedgerNameDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("PurchaseLedger"))
                {
                    return;
                }

                List<int> purchaseLedgerNamesColumnIndexList = new List<int>();

                using (var excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];

                    if (debitNotesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int totalColumns = worksheet.UsedRange.Columns.Count();
                        for (int i = 1; i < totalColumns; i++)
                        {
                            if ("Purchase".ToUpper().Equals(worksheet.Range[1, i].Value.ToUpper()))
                            {
                                purchaseLedgerNamesColumnIndexList.Add(i);
                            }
                        }
                    }

                    // Here the hidden PURCHASE_LEDGERS sheet is built once, before the column
                    // loop. It is therefore created, cleared and saved even when no "Purchase"
                    // column is found.
                    List<string> ledgerNamesList = ledgersMap["PurchaseLedger"].Select(l => l.Name).ToList();
                    ledgerNamesList.Sort();

                    if (workbook.Worksheets.Where(w => "PURCHASE_LEDGERS".Equals(w.Name)).Count() == 0)
                    {
                        workbook.Worksheets.Create("PURCHASE_LEDGERS");
                    }

                    IWorksheet hiddenWorksheet = workbook.Worksheets["PURCHASE_LEDGERS"];
                    hiddenWorksheet.Clear();
                    hiddenWorksheet.Visibility = WorksheetVisibility.Hidden;

                    if (ledgerNamesList.Count > 0)
                    {
                        IRange range = hiddenWorksheet.Range;
                        int cellCount = 0;
                        foreach (string ledgerName in ledgerNamesList)
                        {
                            range[++cellCount, 1].Value = ledgerName;
                        }
                    }

                    foreach (var purchaseLedgerNamesColumnIndex in purchaseLedgerNamesColumnIndexList)
                    {
                        // As with rounding off, only the cell in the row above actualDataStartRow
                        // gets the dropdown. No validation is set when the ledger list is empty.
                        IDataValidation dataValidation = worksheet.Range[actualDataStartRow - 1, purchaseLedgerNamesColumnIndex].DataValidation;

                        if (ledgerNamesList.Count > 0)
                        {
                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = hiddenWorksheet.UsedRange;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ShowErrorBox = false;
                        }
                    }

                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting supplier name dropdown values. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Builds the debit-notes loader, uploader and validator from EntityMetadata. The loader
        /// also takes inputLedgers, which is why DebitNotesForm_Load calls this only after
        /// PopulateRequiredLedgers.
        /// </summary>
        private void SetPreProcessors()
        {
            try
            {
                this.PreProcessorLoader = new global::PreProcessorLoader.DebitNotesPreProcessorLoader(EntityMetadata, inputLedgers);
                this.PreProcessorUploader = new global::PreProcessorUploader.DebitNotesPreProcessorUploader(EntityMetadata);
                Validator = new global::PreProcessorUploader.Validator.DebitNotesValidator();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting pre processors. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Returns the progress display to its idle text. Errors are only logged and never
        /// rethrown, so a failed reset cannot stop the form from loading.
        /// </summary>
        private void ResetProgressBar()
        {
            try
            {
                IsFullMessage = true;
                ResetProgressBarValue("No Action In Progress.");
            }
            catch (Exception e)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(e));
            }
        }

        /// <summary>
        /// A null, empty or whitespace actionName keeps the current ActionName and only sets the
        /// bar back to zero. Only e.Message is logged here, not the full exception detail.
        /// </summary>
        private void ResetProgressBarValue(string actionName)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(actionName))
                {
                    ActionName = actionName;
                }

                progressBar.Value = 0;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while resetting the progress bar value. Exception: " + e.Message);
            }
        }

        /// <summary>
        /// Sets up the grid, then prepares the template file step by step and finally opens it in
        /// the grid.
        /// </summary>
        private void DebitNotesForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Unhandled UI-thread exceptions go to this form's handler. The handler is added
                // again each time this load handler runs.
                Application.ThreadException += new ThreadExceptionEventHandler(DebitNoteFormExceptionHandlingMethod);

                // The title changes only when metadata is present and the company name is not
                // blank.
                if (EntityMetadata != null && !string.IsNullOrWhiteSpace(EntityMetadata.CompanyName))
                {
                    // Showing Company Name In Title Of Form
                    this.Text = EntityMetadata.CompanyName + " - DebitNotes - ODBC Port: " + EntityMetadata.TallyServerPort;
                }

                SetSheetMaxRowCount();
                debitNotesSpreadSheet.AllowFiltering = true;
                debitNotesSpreadSheet.ActiveSheet.UsedRange.AutofitColumns();
                debitNotesSpreadSheet.ActiveSheet.UsedRange.AutofitRows();
                debitNotesSpreadSheet.ActiveGrid.ShowComment = true;
                debitNotesSpreadSheet.HistoryManager.Enabled = true;
                cbRunTimeChecks.Checked = false;
                debitNotesSpreadSheet.ActiveSheet.EnableSheetCalculations();

                // The dropdown setters read ledgersMap, and each one reloads the template saved by
                // the setter before it, so their edits build up in the file.
                ClearTemplateFile();
                PopulateRequiredLedgers();
                SetGstInToSupplierNameMap();
                PopulateDebitNotesChildVoucherTypes();
                SetPurchaseChildVoucherNameDropdownValues();
                GetCompanyList();

                SetTaxDropdownValues();
                SetExpenseDropdownValues();
                SetRoundingOffDropdownValues();
                SetSupplierNameDropdownValues();
                SetPurchaseLedgerNameDropdownValues();
                SetPreProcessors();
                ResetProgressBar();
                SetNatureOfReturnDropdownValues();

                // The file is opened last so that the grid shows every dropdown and hidden list
                // sheet written to the template above.
                debitNotesSpreadSheet.Open(CsvTemplateFilePath);
            }
            catch (Exception ex)
            {
                // Any failure in the steps above lands here. The full detail goes to the log,
                // while the user sees only the generic support message because showDetailException
                // is false.
                string message = "Exception while loading the Debit Notes form. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        /// <summary>
        /// Follows the same pattern as the supplier dropdown, but the list is the fixed set of
        /// nature-of-return entries. No ledgersMap entry is needed, so this always loads the
        /// template and saves it again.
        /// </summary>
        private void SetNatureOfReturnDropdownValues()
        {
            try
            {
                using (var excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    workbook.CalculationOptions.CalculationMode = ExcelCalculationMode.Automatic;

                    int totalRows = debitNotesSpreadSheet.ActiveGrid.RowCount;
                    int natureOfReturnColumnIndex = -1;

                    if (totalRows > 0)
                    {
                        int totalColumns = worksheet.UsedRange.Columns.Count();
                        for (int i = 1; i < totalColumns; i++)
                        {
                            if ("Nature_of_Return".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, i].Value.ToUpper()))
                            {
                                natureOfReturnColumnIndex = i;
                                break;
                            }
                        }
                    }

                    if (natureOfReturnColumnIndex != -1)
                    {
                        IDataValidation dataValidation = worksheet.Range[actualDataStartRow, natureOfReturnColumnIndex, totalRows, natureOfReturnColumnIndex].DataValidation;
                        List<string> natureOfReturnList = GetNatureOfReturnList();

                        // The hidden list sheet has the same name as the header of the column it
                        // serves.
                        if (workbook.Worksheets.Where(w => "Nature_of_Return".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("Nature_of_Return");
                        }

                        IWorksheet hiddenWorksheet = workbook.Worksheets["Nature_of_Return"];
                        hiddenWorksheet.Clear();
                        hiddenWorksheet.Visibility = WorksheetVisibility.Hidden;

                        if (natureOfReturnList.Count > 0)
                        {
                            IRange range = hiddenWorksheet.Range;
                            int cellCount = 0;
                            foreach (string ledger in natureOfReturnList)
                            {
                                range[++cellCount, 1].Value = ledger;
                            }

                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = hiddenWorksheet.UsedRange;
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
                _logger.Error("Exception while setting supplier name dropdown values. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }


        /// <summary>
        /// Returns the seven fixed nature-of-return entries. Their two-digit prefixes make the sort
        /// keep them in 01 to 07 order.
        /// </summary>
        private List<string> GetNatureOfReturnList()
        {
            try
            {
                return new List<string>()
                {
                    "01-Sales Return",
                    "02-Post Sale Discount",
                    "03-Deficiency in Services",
                    "04-Correction in Invoice",
                    "05-Change in POS",
                    "06-Finalization of Provisional assessment",
                    "07-Others"
                }.OrderBy(s => s).ToList();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting nature of return list. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// With showDetailException false, the caller's message is not shown at all, only a generic
        /// prompt to contact support. The detail then survives only where the caller has logged it,
        /// as DebitNotesForm_Load does.
        /// </summary>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                if (showDetailException)
                {
                    System.Windows.Forms.MessageBox.Show(message, @"ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(@"There is some exception while running the application. Kindly contact the support.", @"ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while showing error message dialog. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        private void ShowSuccessMessage(string message)
        {
            System.Windows.Forms.MessageBox.Show(message, @"Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Works on the open grid, not the template. Rows whose Status is not "Failed" take the
        /// background colour of the rounding-off cell in the same row, which removes earlier
        /// highlighting; "Failed" rows keep their colour.
        /// </summary>
        private void ResetStatusColumnBackColor()
        {
            try
            {
                if (debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int totalColumns = debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int totalRows = debitNotesSpreadSheet.ActiveGrid.RowCount;

                // Columns[i] is 0-based while Range is 1-based, hence the i + 1 when storing
                // indexes.
                for (int i = 0; i < totalColumns; i++)
                {
                    if ("Status".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        statusColumnIndex = i + 1;
                    }

                    if ("Total".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        // roundOffColumnIndex is set to i, which as a 1-based index is the column
                        // just left of Total. For example, Total at 0-based position 10 gives
                        // totalColumnIndex 11 and roundOffColumnIndex 10.
                        roundOffColumnIndex = i;
                        totalColumnIndex = i + 1;
                    }
                }

                // These indexes are form fields that are written only on a match, so a value from
                // an earlier scan is kept when a header is now missing.
                if (statusColumnIndex != -1 && roundOffColumnIndex != -1)
                {
                    // Rows from actualDataStartRow up to totalRows - 2 are recoloured. With 20
                    // grid rows and a data start of 2, that is rows 2 to 18.
                    for (int i = actualDataStartRow; i < totalRows - 1; i++)
                    {
                        if (!"Failed".Equals(debitNotesSpreadSheet.ActiveSheet.Range[i, statusColumnIndex].DisplayText))
                        {
                            debitNotesSpreadSheet.ActiveSheet.Range[i, statusColumnIndex].CellStyle.Color = debitNotesSpreadSheet.ActiveSheet.Range[i, roundOffColumnIndex].CellStyle.Color;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while resetting status column back color. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Adds Stop-style date validation to Invoice_Date and DN_Date for every data row of the
        /// grid. If either header is missing, an error naming that column is shown and no date
        /// validation is set.
        /// </summary>
        private void SetInvoiceAndDebitNoteDateColumnDataType()
        {
            try
            {
                int totalRows = debitNotesSpreadSheet.ActiveGrid.RowCount;

                if (debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int totalColumns = debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int i = 0; i < totalColumns; i++)
                {
                    if ("Invoice_Date".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        invoiceDateColumnIndex = i + 1;
                    }
                    else if ("DN_Date".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        dnDateColumnIndex = i + 1;
                    }
                }

                if (invoiceDateColumnIndex == -1)
                {
                    ShowErrorMessage("Invoice_Date column does not exists.", true);
                    return;
                }

                if (dnDateColumnIndex == -1)
                {
                    ShowErrorMessage("DN_Date column does not exists.", true);
                    return;
                }

                // Rows run from actualDataStartRow through totalRows inclusive, so the loop ends
                // one row further down than in ResetStatusColumnBackColor.
                for (int i = actualDataStartRow; i < totalRows + 1; i++)
                {
                    IDataValidation dataValidation = debitNotesSpreadSheet.ActiveSheet.Range[i, invoiceDateColumnIndex].DataValidation;
                    dataValidation.AllowType = ExcelDataType.Date;
                    dataValidation.ErrorBoxText = @"Only Date values are allowed.";
                    dataValidation.ErrorBoxTitle = @"Error";
                    // The Stop style rejects an entry that fails the check instead of only warning
                    // about it.
                    dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                    dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    // The lower bound is serial 1, the first spreadsheet date, so in practice only
                    // the cell type is checked, not the date range.
                    dataValidation.FirstFormula = "1";
                    dataValidation.ShowPromptBox = true;

                    dataValidation = debitNotesSpreadSheet.ActiveSheet.Range[i, dnDateColumnIndex].DataValidation;
                    dataValidation.AllowType = ExcelDataType.Date;
                    dataValidation.ErrorBoxText = @"Only Date values are allowed.";
                    dataValidation.ErrorBoxTitle = @"Error";
                    dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                    dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                    dataValidation.FirstFormula = "1";
                    dataValidation.ShowPromptBox = true;
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting invoice and dn date column data type. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Adds decimal validation to every column after Narration up to and including Total, for
        /// rows actualDataStartRow through totalRows. For example, Narration at 5 and Total at 9
        /// gives columns 6 to 9.
        /// </summary>
        private void SetLedgersColumnDataType()
        {
            try
            {
                int totalRows = debitNotesSpreadSheet.ActiveGrid.RowCount;

                if (debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int totalColumns = debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int i = 0; i < totalColumns; i++)
                {
                    if ("Total".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        totalColumnIndex = i + 1;
                    }

                    if ("Narration".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        narrationColumnIndex = i + 1;
                    }
                }

                if (narrationColumnIndex == -1)
                {
                    ShowErrorMessage("Narration column does not exists.", true);
                    return;
                }

                if (totalColumnIndex == -1)
                {
                    ShowErrorMessage("Total column does not exists.", true);
                    return;
                }

                for (int i = narrationColumnIndex + 1; i <= totalColumnIndex; i++)
                {
                    for (int j = actualDataStartRow; j < totalRows + 1; j++)
                    {
                        IDataValidation dataValidation = debitNotesSpreadSheet.ActiveSheet.Range[j, i].DataValidation;
                        dataValidation.AllowType = ExcelDataType.Decimal;
                        dataValidation.ErrorBoxText = @"Only Decimal Values are allowed.";
                        dataValidation.ErrorBoxTitle = @"Error";
                        dataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        // A lower bound of decimal.MinValue lets any decimal pass, so only the
                        // type of the value is checked.
                        dataValidation.FirstFormula = decimal.MinValue.ToString();
                        dataValidation.ShowPromptBox = true;
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting ledger columns data type. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Runs only when the grid has rows. A missing date column shows its message and returns
        /// without throwing, so ledger validation still runs afterwards.
        /// </summary>
        private void SetDataTypeOnSheet()
        {
            try
            {
                if (debitNotesSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    SetInvoiceAndDebitNoteDateColumnDataType();
                    SetLedgersColumnDataType();
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting data type on sheet. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Applies the two-decimal format "0.00" from the Narration column through Total. Unlike
        /// SetLedgersColumnDataType, this includes the Narration column itself, and rows stop at
        /// totalRows - 1.
        /// </summary>
        private void SetNumberFormat()
        {
            try
            {
                int totalRows = debitNotesSpreadSheet.ActiveGrid.RowCount;
                int totalColumns = debitNotesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                for (int i = 0; i < totalColumns; i++)
                {
                    if ("Narration".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        narrationColumnIndex = i + 1;
                    }

                    if ("Total".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        totalColumnIndex = i + 1;
                    }
                }

                // Nothing is formatted when either index is -1. An index left by an earlier scan
                // still counts, even if the header is missing now.
                if (narrationColumnIndex != -1 && totalColumnIndex != -1)
                {
                    for (int i = actualDataStartRow; i < totalRows; i++)
                    {
                        for (int j = narrationColumnIndex; j <= totalColumnIndex; j++)
                        {
                            debitNotesSpreadSheet.ActiveSheet.Range[i, j].NumberFormat = "0.00";
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting number format. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }
    }
}
