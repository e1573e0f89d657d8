/*
 * Prepares the credit-note template workbook and handles the form's load, reset and toolbar
 * actions. On load and reset, ledgers and voucher types are fetched through business-layer objects
 * and cached in shared fields (ledgersMap, creditNotesChildVoucherTypes, companies). Each
 * Set...DropdownValues method then opens the template file with XlsIO, finds a header column,
 * writes a sorted name list into a hidden sheet, points list validation at it and saves back over
 * the same file. On load, the spreadsheet control opens the template only after all of these
 * writers have run. The toolbar handlers work on the live sheet instead: they recompute per-row
 * totals and round-off, drop non-failed rows, and fill customer name and place of supply from
 * GSTIN using the maps built at load. Column positions are kept in shared fields, and the handlers
 * treat -1 as "column not found".
 */
using BusinessEntity;
using BusinessLayer;
using DeviceManagerUtility;
using Microsoft.Win32;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Utility;
using Utility.Interface;
using Syncfusion.XlsIO;

using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Tools;

namespace JaldeTix
{
    public partial class CreditNotesForm : Form
    {
        #region Member Variables


        #endregion

        #region Initialization Methods

        #region Customer Name

        /// <summary>
        /// This is used to set customer name dropdown values
        /// </summary>
        private void SetCustomerNameDropdownValues()
        {
            // Any failure is logged and rethrown, so the calling load or reset handler stops its
            // remaining steps and shows the message.
            try
            {
                // Without party ledgers in the cache there is nothing to list, so the template is
                // left untouched. On the load path, SetGstInToCustomerNameMap runs earlier and
                // stores this key.
                if (!ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    return;
                }

                // The engine is disposed when the using block ends, so the workbook lives only in
                // memory until SaveAs writes it back over CsvTemplateFilePath. Each dropdown
                // method reopens the file and therefore sees the hidden sheets that earlier
                // methods saved.
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    // The template on disk is the workbook that gets edited; no separate copy is
                    // made.
                    application.Workbooks.Add(CsvTemplateFilePath);

                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];

                    // Validation starts at the first data row, and the header row sits directly
                    // above it at actualDataStartRow - 1, which is the row the search below reads.
                    int startRowNo = actualDataStartRow;
                    // The live grid's row count becomes the last row of the validated range. When
                    // it is zero no column is searched, so the file is saved unchanged.
                    int dataGridRowCount = this.creditNotesSpreadSheet.ActiveGrid.RowCount;

                    int targetColumnIndex = -1;
                    if (dataGridRowCount > 0)
                    {
                        // The count comes from the template's used range, not from the live grid.
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        // Headers are compared upper-cased using 1-based XlsIO column indexes, and
                        // the first match wins. For example, with headers Date, Customer_Name, ...
                        // the loop stops at index 2.
                        for (int index = 1; index < columnCount; index++)
                        {
                            if ("Customer_Name".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, index].Value.ToUpper()))
                            {
                                targetColumnIndex = index;
                                break;
                            }
                        }
                    }

                    // When no header matches, validation is skipped but the workbook is still
                    // saved below.
                    if (targetColumnIndex != -1)
                    {
                        // apply validation to target column
                        IDataValidation dataValidation = worksheet.Range[startRowNo, targetColumnIndex, dataGridRowCount, targetColumnIndex].DataValidation;

                        // create source target
                        List<string> SalesPartyNameLedgers = ledgersMap["SalesPartyNameLedgers"].Select(l => l.Name).ToList();
                        // Sorting makes the dropdown alphabetical. Names come from each ledger's
                        // Name, and duplicates are kept.
                        SalesPartyNameLedgers.Sort();

                        // check the worksheet is already exists or not
                        int worksheetCount = workbook.Worksheets
                            .Where(w => "SALES_PARTYNAME_LEDGERS".Equals(w.Name))
                            .Count();
                        // The hidden source sheet is created only once. Later runs find it in the
                        // saved template and reuse it.
                        if (worksheetCount == 0)
                        {
                            workbook.Worksheets.Create("SALES_PARTYNAME_LEDGERS");
                        }

                        // The sheet is looked up by name so the same code serves both the new and
                        // the reused case.
                        IWorksheet dataSourceSheet = workbook.Worksheets["SALES_PARTYNAME_LEDGERS"];
                        // Clearing first keeps a shorter list from leaving stale names below the
                        // new ones.
                        dataSourceSheet.Clear();

                        // The list sheet is hidden so the user sees only the dropdown, not its
                        // source cells.
                        dataSourceSheet.Visibility = WorksheetVisibility.Hidden;

                        // With no names the source sheet stays empty and no list is attached to
                        // the column.
                        if (SalesPartyNameLedgers.Count > 0)
                        {
                            // The sheet's Range is indexed as [row, column] with 1-based rows, so
                            // all names go into column 1.
                            IRange cell = dataSourceSheet.Range;
                            int dataSourceRowIndex = 0; // set data source row index to 0
                            foreach (string data in SalesPartyNameLedgers)
                            {
                                // The pre-increment writes the first name to row 1, so three names
                                // occupy A1:A3.
                                cell[++dataSourceRowIndex, 1].Value = data;
                            }

                            // setting settings for data validation
                            dataValidation.AllowType = ExcelDataType.User;
                            // After Clear, the used range is exactly the cells just written, for
                            // example A1:A3, so the dropdown lists only the current names.
                            dataValidation.DataRange = dataSourceSheet.UsedRange;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            // With the error box off, values not in the list can still be typed
                            // without a rejection message.
                            dataValidation.ShowErrorBox = false;
                        }
                    }
                    // Saving over the template makes the list and validation part of the file that
                    // the spreadsheet control opens later.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting customer name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion

        /// <summary>
        /// This is used to set GST number to customer name map
        /// </summary>
        private void SetGstInToCustomerNameMap()
        {
            try
            {
                // Both maps are emptied first so a rebuild keeps no entries from an earlier ledger
                // list.
                this.CustomerNameToGSTINMap.Clear();
                this.GSTINToCustomerMap.Clear();

                // Get ledgers if they are not already there in collection
                ILedgerBL ledgerBusinessLayer = new LedgerBL();

                // Party ledgers are fetched only when missing, so ledgers already cached (for
                // example by PopulateRequiredLedgers) are reused.
                if (!ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    ledgersMap["SalesPartyNameLedgers"] = ledgerBusinessLayer.GetSalesLedgerForPartyName();
                }

                // A cached entry that is null is skipped, and both maps are left empty.
                if (ledgersMap != null && ledgersMap.ContainsKey("SalesPartyNameLedgers") && ledgersMap["SalesPartyNameLedgers"] != null)
                {
                    foreach (Ledger ledger in ledgersMap["SalesPartyNameLedgers"])
                    {
                        // Only ledgers with both a name and a GSTIN are mapped. If two ledgers
                        // share a GSTIN or a name, the one later in the list overwrites the
                        // earlier one under that key.
                        if (!string.IsNullOrWhiteSpace(ledger.PartyGSTIN) && !string.IsNullOrWhiteSpace(ledger.Name))
                        {
                            CustomerNameToGSTINMap[ledger.Name] = ledger;
                            GSTINToCustomerMap[ledger.PartyGSTIN] = ledger;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception whlie setting Customer Name to GSTIN Map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This is used to populate credit notes child voucher types
        /// </summary>
        private void PopulateCreditNotesChildVoucherTypes()
        {
            try
            {
                // The voucher types are fetched once and cached. An empty result counts as not
                // loaded, so the next call fetches again.
                if (creditNotesChildVoucherTypes == null || creditNotesChildVoucherTypes.Count == 0)
                {
                    IVoucherTypeBL voucherTypeBusinessLayer = new VoucherTypeBL();
                    creditNotesChildVoucherTypes = voucherTypeBusinessLayer.GetAllCreditNotesChildVouchers();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating credit notes child voucher types. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #region Sales Child Voucher name

        /// <summary>
        /// This is used to set sales voucher name dropdown values
        /// </summary>
        private void SetSalesChildVoucherNameDropdownValues()
        {
            try
            {
                // creditNotesChildVoucherTypes is sorted and read below, so
                // PopulateCreditNotesChildVoucherTypes must run first, as both the load and reset
                // handlers do.
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    application.Workbooks.Add(CsvTemplateFilePath);

                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    // Sheet calculations are enabled on the data sheet here. The other dropdown
                    // methods in this file do not do this.
                    worksheet.EnableSheetCalculations();
                    int startRowNo = actualDataStartRow;
                    // This is the same row-count source as the customer-name dropdown: zero rows
                    // means the column search is skipped and the file is saved unchanged.
                    int dataGridRowCount = this.creditNotesSpreadSheet.ActiveGrid.RowCount;

                    int targetColumnIndex = -1;
                    if (dataGridRowCount > 0)
                    {
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        for (int index = 1; index < columnCount; index++)
                        {
                            // The header text Voucher_Type is matched case-insensitively in the
                            // row just above the data, and the first match wins.
                            if ("Voucher_Type".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, index].Value.ToUpper()))
                            {
                                targetColumnIndex = index;
                                break;
                            }
                        }
                    }

                    // The cached list is sorted in place, so every later reader of
                    // creditNotesChildVoucherTypes also sees it in sorted order.
                    if (targetColumnIndex != -1)
                    {
                        // apply validation to target column
                        IDataValidation dataValidation = worksheet.Range[startRowNo, targetColumnIndex, dataGridRowCount, targetColumnIndex].DataValidation;

                        // create source target
                        this.creditNotesChildVoucherTypes.Sort();

                        // check the worksheet is already exists or not
                        int wsCount = workbook.Worksheets
                            .Where(w => "SALES_CHILD_VOUCHER_TYPES".Equals(w.Name))
                            .Count();
                        // The hidden SALES_CHILD_VOUCHER_TYPES sheet is created only if the saved
                        // template does not already contain it.
                        if (wsCount == 0)
                        {
                            workbook.Worksheets.Create("SALES_CHILD_VOUCHER_TYPES");
                        }

                        IWorksheet dataSourceSheet = workbook.Worksheets["SALES_CHILD_VOUCHER_TYPES"];
                        // Old entries are wiped so a shorter list leaves no stale names behind.
                        dataSourceSheet.Clear();

                        dataSourceSheet.Visibility = WorksheetVisibility.Hidden;

                        // An empty type list leaves the column without a dropdown.
                        if (creditNotesChildVoucherTypes.Count > 0)
                        {
                            int usedRangeRowCount = dataSourceSheet.UsedRange.Rows.Count();
                            IRange cell = dataSourceSheet.Range;
                            int dataSourceRowIndex = 0; // set data source row index to 0
                            foreach (string data in creditNotesChildVoucherTypes)
                            {
                                // Rows are 1-based, so the first type lands in row 1 of column 1.
                                ++dataSourceRowIndex;
                                cell[dataSourceRowIndex, 1].Value = data;
                            }

                            // The row count is recomputed after writing, so it equals the number
                            // of entries. For example, four types give 4 and a data range of rows
                            // 1 to 4 in column 1.
                            usedRangeRowCount = dataSourceSheet.UsedRange.Rows.Count();

                            // setting settings for data validation
                            dataValidation.AllowType = ExcelDataType.User;
                            // The list range is cut to the single column of written names.
                            dataValidation.DataRange = dataSourceSheet.UsedRange[1, 1, usedRangeRowCount, 1];
                            // Typed values outside the list are accepted without an error box.
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                        }
                    }
                    // Saves the updated list and validation back into the template file.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting sales voucher type dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion

        /// <summary>
        /// This is used to get company list from current database
        /// </summary>
        /// <returns></returns>
        private List<CompanyMaster> GetCompanyList()
        {
            try
            {
                // The company list is fetched once while the cache is null or empty. The load
                // handler ignores the return value and calls this only to fill the companies
                // field.
                if (companies == null || companies.Count == 0)
                {
                    ICompanyBL companyBusinessLayer = new CompanyBL();
                    companies = companyBusinessLayer
                        .GetAllCompanies();
                }

                return companies;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting copany list. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion

        #region Form Events

        private void ResetProgressBarValue(string actionName)
        {
            try
            {
                // A blank action name keeps the previous ActionName; only the bar's value is
                // reset.
                if (!string.IsNullOrWhiteSpace(actionName))
                {
                    this.ActionName = actionName;
                }

                progressBar.Value = 0;
            }
            catch (Exception ex)
            {
                // The exception is logged but not rethrown, so a progress-bar failure never stops
                // the caller.
                _logger.Error("Exception while resetting the progress bar value. Exception: " + ex.Message);
            }
        }

        private void ResetProgressBar()
        {
            try
            {
                // Sets the full-message flag and then resets the bar with the idle action text.
                this.IsFullMessage = true;
                ResetProgressBarValue("No Action In Progress.");
            }
            catch (Exception ex)
            {
                // This is also swallowed after logging, so the load handler continues on to open
                // the template.
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        #region Rounding Off

        private void SetRoundingOffDropdownValues()
        {
            try
            {
                // Without rounding-off ledgers in the cache the template is left unchanged.
                if (!ledgersMap.ContainsKey("SalesRoundingOffLedgers"))
                {
                    return;
                }

                // Unlike the other dropdown methods, this one collects every matching column
                // instead of stopping at the first.
                List<int> targetColumnIndexes = new List<int>();

                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    application.Workbooks.Add(CsvTemplateFilePath);

                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];

                    // When the grid has no rows, no columns are collected and the file is saved
                    // unchanged.
                    int dataGridRowCount = this.creditNotesSpreadSheet.ActiveGrid.RowCount;
                    if (dataGridRowCount > 0)
                    {
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        for (int index = 1; index < columnCount; index++)
                        {
                            // This search reads row 1 and matches the header text "Rounding Off"
                            // case-insensitively, adding each hit.
                            if ("Rounding Off".ToUpper().Equals(worksheet.Range[1, index].Value.ToUpper()))
                            {
                                targetColumnIndexes.Add(index);
                            }
                        }
                    }

                    // For each matched column, validation is attached to the cell at row
                    // actualDataStartRow - 1 of that column.
                    foreach (int targetColumnIndex in targetColumnIndexes)
                    {
                        // apply validation to target column
                        IDataValidation dataValidation = worksheet.Range[actualDataStartRow - 1, targetColumnIndex].DataValidation;

                        // create source target
                        List<string> salesRoundingOffLedgers = ledgersMap["SalesRoundingOffLedgers"].Select(l => l.Name).ToList();
                        // The ledger names are rebuilt and sorted on every iteration, so each
                        // matched column gets the same sorted list.
                        salesRoundingOffLedgers.Sort();

                        // check the worksheet is already exists or not
                        int wsCount = workbook.Worksheets
                            .Where(w => "SALES_ROUNDING_OFF_LEDGERS".Equals(w.Name))
                            .Count();
                        // The hidden source sheet is created once even when several columns match.
                        // It is then cleared and refilled with the same names on each pass, so all
                        // the columns share it.
                        if (wsCount == 0)
                        {
                            workbook.Worksheets.Create("SALES_ROUNDING_OFF_LEDGERS");
                        }

                        IWorksheet dataSourceSheet = workbook.Worksheets["SALES_ROUNDING_OFF_LEDGERS"];
                        dataSourceSheet.Clear();

                        dataSourceSheet.Visibility = WorksheetVisibility.Hidden;

                        if (salesRoundingOffLedgers.Count > 0)
                        {
                            // Names go down column 1 starting at row 1, one ledger per row.
                            IRange cell = dataSourceSheet.Range;
                            int dataSourceRowIndex = 0; // set data source row index to 0
                            foreach (string data in salesRoundingOffLedgers)
                            {
                                cell[++dataSourceRowIndex, 1].Value = data;
                            }

                            // setting settings for data validation
                            dataValidation.AllowType = ExcelDataType.User;
                            // The data range is the used range of the freshly filled sheet, which
                            // covers exactly the listed names.
                            dataValidation.DataRange = dataSourceSheet.UsedRange;
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;

                            // The error style is set to Warning while the error box stays hidden.
                            dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }
                    // Saves the workbook whether or not any column matched.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting expense dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion

        private void CreditNotesForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Unhandled exceptions on the UI thread go to
                // CreditNoteFormExceptionHandlingMethod. Each load adds one more subscription.
                Application.ThreadException += new ThreadExceptionEventHandler(CreditNoteFormExceptionHandlingMethod);

                // The window title gets the company name and server port only when metadata with a
                // non-blank company name is present.
                if (this.EntityMetadata != null && !string.IsNullOrWhiteSpace(this.EntityMetadata.CompanyName))
                {
                    this.Text = this.EntityMetadata.CompanyName + " - CreditNotes - ODBC Port: " + EntityMetadata.TallyServerPort;
                }

                // The maximum row count is set before the sheet is configured and the template is
                // opened.
                this.SetSheetMaxRowCount();
                //spreadGrid initialize
                this.creditNotesSpreadSheet.AllowFiltering = true;

                // These autofit calls act on the sheet currently shown, before the template is
                // reopened at the end of load.
                this.creditNotesSpreadSheet.ActiveSheet.UsedRange.AutofitColumns();
                this.creditNotesSpreadSheet.ActiveSheet.UsedRange.AutofitRows();
                // Cell comments are shown in the grid.
                this.creditNotesSpreadSheet.ActiveGrid.ShowComment = true;

                // undo, redo initialize
                this.creditNotesSpreadSheet.HistoryManager.Enabled = true;

                // Run-time checks start unchecked, and cbRunTimeChecks_CheckStateChanged copies
                // later changes into doRunTimeChecks.
                cbRunTimeChecks.Checked = false;

                // Clear Template
                ClearTemplateFile();

                // The order matters. Ledgers are loaded first, then the GSTIN maps (which fetch
                // party ledgers if missing). Voucher types are loaded before their dropdown, whose
                // Sort needs the list. Every dropdown writer reopens and saves the template, and
                // any exception stops the steps that remain.
                PopulateRequiredLedgers();
                SetGstInToCustomerNameMap();

                PopulateCreditNotesChildVoucherTypes();
                SetSalesChildVoucherNameDropdownValues();

                // This call only fills the companies cache; its return value is not used.
                GetCompanyList();
                SetTaxDropdownValues();
                SetExpenseDropdownValues();
                SetRoundingOffDropdownValues();

                SetCustomerNameDropdownValues();
                SetSalesLedgerNameDropdownValues();
                SetNatureOfReturnDropdownValues();
                // Reload Progress bar
                ResetProgressBar();

                // The template is opened last so the control shows a file that already holds all
                // the hidden lists and validations written above.
                this.creditNotesSpreadSheet.Open(CsvTemplateFilePath);
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while loading the Credit Notes form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                // Load failures are shown to the user instead of being rethrown, so the form still
                // opens.
                ShowErrorMessage(exceptionMessage);
            }
        }

        private void cbRunTimeChecks_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                // The checkbox state is mirrored into doRunTimeChecks, which is read by unshown
                // code.
                this.doRunTimeChecks = this.cbRunTimeChecks.Checked;
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while handling runtime checks checkbox event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }

        private void ResetSummary()
        {
            try
            {
                // Only the label prefixes are restored; the totals themselves are cleared, not
                // recomputed.
                lblTotalRecord.Text = "Total Records: ";
                lblTotalAmount.Text = "Total Amount: ";
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while resetting the summary. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // Rethrown so the reset handler reports the failure.
                throw;
            }
        }

        private void toggleResetButton_ToggleStateChanged(object sender, ToggleStateChangedEventArgs e)
        {
            try
            {
                // Reopening the template discards whatever data is in the grid. The dropdown lists
                // are then rewritten into the template file on disk.
                this.creditNotesSpreadSheet.Open(CsvTemplateFilePath);

                // Unlike load, the reset does not refetch ledgers or rebuild the GSTIN maps, so
                // the cached ledgers are reused.
                PopulateCreditNotesChildVoucherTypes();
                SetSalesChildVoucherNameDropdownValues();

                SetTaxDropdownValues();
                SetExpenseDropdownValues();
                SetRoundingOffDropdownValues();
                SetCustomerNameDropdownValues();

                SetSalesLedgerNameDropdownValues();
                SetNatureOfReturnDropdownValues();

                // Clears the totals labels, which describe the data that was just discarded.
                ResetSummary();
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while resetting the credit notes spread sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// This is used to get the currently selected round off value
        /// </summary>
        /// <returns></returns>
        private string GetCurrentRoundOffValue()
        {
            try
            {
                // The selected round-off mode is the split button's text, which
                // splitRoundOffButton_DropDowItemClicked sets.
                return this.splitRoundOffButton.Text;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting current round off value. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void splitRoundOffButton_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                string selectedText = e.ClickedItem.Text;
                // The button text is updated before the totals are computed, so
                // GetCurrentRoundOffValue below returns the new choice.
                this.splitRoundOffButton.Text = selectedText;

                // Header positions come from row 1. Columns is 0-based here, so each match adds 1
                // to get the 1-based sheet column.
                int columnCount = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int index = 0; index < columnCount; index++)
                {
                    // When a column is titled Total at 0-based index i, the total column is i+1
                    // and the round-off column is i, the column just before it. For example, i = 9
                    // gives a total column of 10 and a round-off column of 9.
                    if ("Total".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        totalColumnIndex = index + 1;
                        roundOffColumnIndex = index;
                    }
                    // Narration marks where the amount columns begin.
                    if ("Narration".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        narrationColumnIndex = index + 1;
                    }
                }
                // The loop above never resets these fields, so a value found by an earlier call
                // remains when no header matches now.
                if (totalColumnIndex == -1)
                {
                    string exceptionMessage = "Total column does not exists.";
                    ShowErrorMessage(exceptionMessage, showDetailException: true);
                    return;
                }

                if (roundOffColumnIndex == -1)
                {
                    string exceptionMessage = "RoundOff column does not exists.";
                    ShowErrorMessage(exceptionMessage, showDetailException: true);
                    return;
                }

                if (narrationColumnIndex == -1)
                {
                    string exceptionMessage = "Narration column does not exists.";
                    ShowErrorMessage(exceptionMessage, showDetailException: true);
                    return;
                }

                // RowCount from the live grid bounds the scan, and rows up to and including
                // RowCount are visited.
                int rowCount = this.creditNotesSpreadSheet.ActiveGrid.RowCount;
                decimal overallTotal = 0;
                for (int rowIndex = this.actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                {
                    // The scan stops at the first row whose whole width is blank, so rows after a
                    // gap are not recalculated.
                    if (creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank)
                    {
                        break;
                    }

                    decimal intermediateTotal = 0;
                    // The amounts summed are the columns strictly between Narration and round-off.
                    // With Narration at 4 and round-off at 9, columns 5 to 8 are added, each value
                    // coming from RoundingCellValue.
                    for (int colIndex = narrationColumnIndex + 1; colIndex < roundOffColumnIndex; colIndex++)
                    {
                        decimal cellValue = RoundingCellValue(rowIndex, colIndex);
                        intermediateTotal += cellValue;
                    }

                    decimal actualTotal;
                    decimal roundedOffValue;
                    // The row sum and the selected mode are passed to numberUtility, which returns
                    // the total and round-off amounts through the out parameters.
                    numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), intermediateTotal, out actualTotal, out roundedOffValue);

                    creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].Value = actualTotal.ToString();
                    // InvalidateCell makes the grid repaint the cell whose value was just set in
                    // code.
                    this.creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);

                    creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, roundOffColumnIndex].Value = roundedOffValue.ToString();
                    this.creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, roundOffColumnIndex);

                    decimal amount;
                    // The total is read back from the cell just written. A value that fails to
                    // parse is left out of the overall total.
                    if (decimal.TryParse(creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].Value, out amount))
                    {
                        overallTotal += amount;
                    }
                }

                // The overall total is formatted as local currency for the summary label.
                string localCurrencyData = stringUtility.GetLocalCurrencyData(overallTotal);
                this.lblTotalAmount.Text = "Total Amount: " + localCurrencyData;
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while handling drop down item clicked event of the split round off button. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                // Errors are shown to the user and not rethrown, so the click handler never
                // propagates them.
                ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// This is used to check whether the sheet has any failed records.
        /// </summary>
        /// <returns></returns>
        private bool HasAnyFailedRecords()
        {
            try
            {
                bool hasFailedRecords = false;

                // Only as many rows as ResultDataTable holds are checked, starting at the first
                // data row, in column statusColumnIndex.
                for (int currentRow = actualDataStartRow; currentRow < actualDataStartRow + ResultDataTable.Rows.Count; currentRow++)
                {
                    string status = creditNotesSpreadSheet.ActiveSheet.Range[currentRow, statusColumnIndex].Value;
                    // The status must equal "Failed" exactly, including case. The loop keeps going
                    // after a match, but the result stays true.
                    if (!string.IsNullOrWhiteSpace(status) && "Failed".Equals(status))
                    {
                        hasFailedRecords = true;
                    }
                }

                return hasFailedRecords;
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while checking has any failed records. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                throw;
            }
        }

        /// <summary>
        /// This is used to reload failed entries.
        /// </summary>
        private void ReloadFailedEntries()
        {
            try
            {
                // When no row has failed, a success message is shown and the sheet is left as it
                // is.
                bool hasFailedRecords = HasAnyFailedRecords();

                if (!hasFailedRecords)
                {
                    ShowSuccessMessage("There are no Failed records in Sheet.");
                    return;
                }

                for (int currentRow = actualDataStartRow; currentRow < actualDataStartRow + ResultDataTable.Rows.Count; currentRow++)
                {
                    string status = creditNotesSpreadSheet.ActiveSheet.Range[currentRow, statusColumnIndex].Value;
                    // Rows with a non-blank status other than "Failed" are removed. Rows with a
                    // blank status are kept.
                    if (!string.IsNullOrWhiteSpace(status) && !"Failed".Equals(status))
                    {
                        creditNotesSpreadSheet.ActiveSheet.DeleteRow(currentRow);
                        // After a delete, the row below moves up into this position, so the index
                        // is stepped back to check it. For example, deleting row 5 moves the old
                        // row 6 to row 5, and the loop's increment returns to 5.
                        currentRow -= 1; // Take back if the row gets deleted
                    }
                }

                string folderPath = Path.Combine(AppDataFolder, "Input");
                // A name built from the current time to the second gives each reload its own file
                // in the Input folder under AppDataFolder.
                string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
                string filePath = Path.Combine(folderPath, fileName);

                // The pruned workbook is saved to the new file and reopened from there, so the
                // template file is not changed.
                creditNotesSpreadSheet.Workbook.SaveAs(filePath);
                creditNotesSpreadSheet.Open(filePath);
            }
            catch (Exception ex)
            {
                string exceptionMessge = "Exception while reloading failed entries. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessge);
                throw;
            }
        }

        /// <summary>
        /// This is used to populate customer details from GSTIN
        /// </summary>
        private void PopulateCustomerDetailFromGSTIN()
        {
            try
            {
                // Nothing is done when the grid has no rows.
                int rowCount = this.creditNotesSpreadSheet.ActiveGrid.RowCount;

                if (rowCount > 0)
                {
                    // Header names are matched exactly, including case, unlike the template
                    // search, which upper-cases both sides.
                    int columnCount = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int index = 0; index < columnCount; index++)
                    {
                        string columnName = creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText;
                        if ("Customer_Name".Equals(columnName))
                        {
                            // The Columns index is 0-based, so 1 is added to store the 1-based
                            // sheet column.
                            customerNameColumnIndex = index + 1;
                        }
                        else if ("Customer_GSTIN".Equals(columnName))
                        {
                            customerGstInColumnIndex = index + 1;
                        }
                        else if ("Place_of_Supply".Equals(columnName))
                        {
                            placeOfSupplyColumnIndex = index + 1;
                        }
                    }

                    // All three columns must be found (not -1) before any row is changed.
                    if (customerNameColumnIndex != -1 && customerGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1)
                    {
                        // Rows run from the first data row up to, but not including, RowCount.
                        for (int rowIndex = actualDataStartRow; rowIndex < rowCount; rowIndex++)
                        {
                            string customerGSTIN = creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value;
                            // Only GSTINs present in GSTINToCustomerMap, which
                            // SetGstInToCustomerNameMap fills with ledgers that have both a name
                            // and a GSTIN, change a row. Rows with other GSTINs are left as they
                            // are.
                            if (GSTINToCustomerMap.ContainsKey(customerGSTIN) && GSTINToCustomerMap[customerGSTIN] != null)
                            {
                                Ledger currentLedger = GSTINToCustomerMap[customerGSTIN];
                                if (!string.IsNullOrWhiteSpace(currentLedger.Name))
                                {
                                    // The matched ledger's name overwrites whatever customer name
                                    // the row held.
                                    creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].Value = currentLedger.Name;
                                    this.creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerNameColumnIndex);
                                }
                                else
                                {
                                    // A matched ledger with a blank name clears the cell rather
                                    // than keeping the old value.
                                    creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].Value = string.Empty;
                                    this.creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerNameColumnIndex);
                                }

                                if (!string.IsNullOrWhiteSpace(currentLedger.State))
                                {
                                    // The ledger's State is written as the place of supply,
                                    // replacing any existing value.
                                    creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = currentLedger.State;
                                    this.creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                                }
                                else
                                {
                                    // A blank State likewise clears the place-of-supply cell.
                                    creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = string.Empty;
                                    this.creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting customer name from GSTIN. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void splitGenericActoions_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            string selectedText = e.ClickedItem.Text;
            // The split button shows the last action chosen.
            this.splitGenericActoions.Text = selectedText;

            // Item texts that match no case do nothing. This handler has no try/catch, so
            // exceptions rethrown by the called methods are not caught here.
            switch (selectedText)
            {
                case "Load Failed Entries":
                    ReloadFailedEntries();
                    break;
                case "Refresh Ledgers":
                    // The ledger cache is cleared and refilled. The GSTIN maps are not rebuilt
                    // here.
                    ClearRequiredLedgers();
                    PopulateRequiredLedgers();
                    ShowSuccessMessage("Ledgers are refreshed successfully.");
                    break;
                case "Set Customer Detail From GSTIN":
                    // Uses the GSTIN map built at load time.
                    PopulateCustomerDetailFromGSTIN();
                    break;
                case "Set Customer Name From Alias Name":
                    SetCustomerNameFromAliasName();
                    break;
                case "Set Place Of Supply From GSTIN":
                    PopulatePlaceOfSupplyFromGSTIN();
                    break;
            }
        }

        /// <summary>
        /// Fills a blank place of supply from the first two characters of the row's GSTIN, leaving
        /// filled cells alone.
        /// </summary>
        private void PopulatePlaceOfSupplyFromGSTIN()
        {
            try
            {
                int rowCount = this.creditNotesSpreadSheet.ActiveGrid.RowCount;

                if (rowCount > 0)
                {
                    // Header positions are read from row 1, with 0-based indexes converted to
                    // 1-based columns.
                    int columnCount = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int index = 0; index < columnCount; index++)
                    {
                        string columnName = creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText;
                        if ("Customer_GSTIN".Equals(columnName))
                        {
                            customerGstInColumnIndex = index + 1;
                        }
                        else if ("Place_of_Supply".Equals(columnName))
                        {
                            placeOfSupplyColumnIndex = index + 1;
                        }
                    }

                    // Both columns must have been found before rows are scanned.
                    if (customerGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1)
                    {
                        for (int rowIndex = actualDataStartRow; rowIndex < rowCount; rowIndex++)
                        {
                            string gstIn = creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value;
                            string placeOfSupply = creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value;

                            // Only rows with an empty place of supply and a GSTIN of at least two
                            // characters are filled. Existing values are never overwritten.
                            if (string.IsNullOrWhiteSpace(placeOfSupply) && !string.IsNullOrWhiteSpace(gstIn) && gstIn.Length >= 2)
                            {
                                // The first two characters of the GSTIN are used as the key into
                                // the state map.
                                string stateCode = gstIn.Substring(0, 2);

                                // The state map is requested again for every row that needs a
                                // lookup.
                                GstInUtility gstInUtility = new GstInUtility();
                                Dictionary<string, string> gstNumberToStateMap = gstInUtility.GetStateAndGstNumberMap();

                                // A code that is not in the map leaves the cell empty.
                                if (gstNumberToStateMap.ContainsKey(stateCode))
                                {
                                    placeOfSupply = gstNumberToStateMap[stateCode];
                                    creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = placeOfSupply;
                                    this.creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating place of supply from GSTIN. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void PopulateCustomerAliasNameMap()
        {
            try
            {
                ILedgerBL ledgerBusinessLayer = new LedgerBL();
                // The alias map is replaced as a whole on every call, so alias entries from
                // earlier calls are not kept.
                this.CustomerAliasNameMap = ledgerBusinessLayer.GetSalesPartyNameLedgersWithAliasName();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populatig customer name from alias. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        #endregion
    }
}
