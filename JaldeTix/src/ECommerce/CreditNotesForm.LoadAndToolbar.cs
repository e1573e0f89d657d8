/*
 * Prepares the credit notes spreadsheet and handles its toolbar actions. On load, business-layer
 * data is fetched into form fields (ledgersMap, the GSTIN maps, voucher types, companies). Each
 * dropdown setter then reopens the template workbook at CsvTemplateFilePath with XlsIO, finds its
 * header column, writes a sorted list into a hidden sheet, points that column's data validation at
 * it and saves the file back. Each setter starts from the file the previous one saved, so the
 * template is opened into the grid control last. Toolbar handlers work on the live grid:
 * recomputing totals for a round-off mode, keeping only failed rows, and filling customer columns
 * from GSTIN.
 */
using System;
using System.Data;
using System.IO;
using BusinessEntity;
using BusinessLayer;
using log4net;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using Utility;
using System.Linq;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Forms.Spreadsheet;

namespace JaldeTix.ECommerce
{
    public partial class CreditNotesForm : Form
    {

        /// <summary>
        /// Adds a Customer_Name dropdown to the template file, listing the names of the sales party
        /// ledgers in ledgersMap. The header is searched for in the row just above
        /// actualDataStartRow, ignoring case. The dropdown covers that column from
        /// actualDataStartRow down to the grid's current row count. For example, a data start of 2
        /// and a 500-row grid cover rows 2 to 500. The list lives on a hidden
        /// SALES_PARTYNAME_LEDGERS sheet inside the same workbook. Errors are logged and rethrown
        /// to the Load or reset handler.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
        private void SetCustomerNameDropdownValues()
        {
            try
            {
                // With no party ledger list loaded there is nothing to offer, so the method
                // returns without opening or saving the template.
                if (!ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    return;
                }

                using (ExcelEngine xlsIOEngine = new ExcelEngine())
                {
                    IApplication application = xlsIOEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    // Workbooks.Add with a path loads the existing template into this engine;
                    // edits reach disk only through the SaveAs at the end of the using block.
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    int currentDataStartRow = actualDataStartRow;
                    // The last row comes from the grid control on the form, not from the workbook
                    // being edited. So the dropdown length follows whatever the control currently
                    // shows.
                    int endRowIndex = creditNotesSpreadSheet.ActiveGrid.RowCount + 0;

                    int customerNameIndex = -1;
                    if (endRowIndex > 0)
                    {
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        for (int i = 1; i < columnCount; i++)
                        {
                            // Header text is compared upper-cased on both sides, so
                            // "customer_name" or "CUSTOMER_NAME" also match. The first match wins.
                            string cellValue = worksheet.Range[actualDataStartRow - 1, i].Value;
                            if ("Customer_Name".ToUpper().Equals(cellValue.ToUpper()))
                            {
                                customerNameIndex = i;
                                break;
                            }
                        }
                    }

                    if (customerNameIndex != -1)
                    {
                        IDataValidation dataValidation = worksheet.Range[currentDataStartRow, customerNameIndex, endRowIndex, customerNameIndex].DataValidation;
                        // Sorting the copied names gives the dropdown alphabetical order without
                        // reordering ledgersMap itself.
                        List<string> accountNames = ledgersMap["SalesPartyNameLedgers"].Select(l => l.Name).ToList();
                        accountNames.Sort();
                        // Reusing an existing sheet of this name means repeated runs against the
                        // same file keep a single source sheet instead of creating another.
                        int dropdownSourceSheetCount = workbook.Worksheets.Where(w => "SALES_PARTYNAME_LEDGERS".Equals(w.Name)).Count();
                        if (dropdownSourceSheetCount == 0)
                        {
                            workbook.Worksheets.Create("SALES_PARTYNAME_LEDGERS");
                        }
                        IWorksheet sourceSheet = workbook.Worksheets["SALES_PARTYNAME_LEDGERS"];
                        // Clearing first stops a shorter list from leaving stale names below it
                        // from an earlier run.
                        sourceSheet.Clear();
                        sourceSheet.Visibility = WorksheetVisibility.Hidden;
                        if (accountNames.Count > 0)
                        {
                            IRange range = sourceSheet.Range;
                            int rowIndex = 0;
                            foreach (string name in accountNames)
                            {
                                // rowIndex is incremented before use, so the first name lands in
                                // row 1. For example, three names fill rows 1 to 3 of column 1.
                                range[rowIndex += 1, 1].Value = name;
                            }
                            dataValidation.AllowType = ExcelDataType.User;
                            // UsedRange of the freshly cleared source sheet spans exactly the
                            // names just written, e.g. A1:A3 for three names.
                            dataValidation.DataRange = sourceSheet.UsedRange;

                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;

                            // With the error box off, a typed value not in the list is accepted
                            // rather than rejected.
                            dataValidation.ShowErrorBox = false;
                        }
                    }
                    
                    // The workbook is saved even when no Customer_Name column was found, so the
                    // file is rewritten as it was read.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting customer name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Rebuilds two lookups from the sales party ledgers: name to ledger and GSTIN to ledger.
        /// Both are cleared first, so a rebuild never keeps entries from an earlier ledger list.
        /// The ledger list is fetched only when ledgersMap has no entry for it yet.
        /// </summary>
        private void SetGstInToCustomerNameMap()
        {
            try
            {
                CustomerNameToGSTINMap.Clear();
                GSTINToCustomerMap.Clear();

                ILedgerBL ledgerBL = new LedgerBL();
                if (!ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    ledgersMap["SalesPartyNameLedgers"] = ledgerBL.GetSalesLedgerForPartyName();
                }

                // The fetched list is checked for null before it is enumerated.
                if (ledgersMap != null && ledgersMap.ContainsKey("SalesPartyNameLedgers") && ledgersMap["SalesPartyNameLedgers"] != null)
                {
                    foreach (var ledger in ledgersMap["SalesPartyNameLedgers"])
                    {
                        // A ledger is indexed only if both its GSTIN and name are non-blank. When
                        // two ledgers share a name or a GSTIN, the one enumerated later replaces
                        // the earlier entry.
                        if (!string.IsNullOrWhiteSpace(ledger.PartyGSTIN) && !string.IsNullOrWhiteSpace(ledger.Name))
                        {
                            CustomerNameToGSTINMap[ledger.Name] = ledger;
                            GSTINToCustomerMap[ledger.PartyGSTIN] = ledger;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception whlie setting Customer Name to GSTIN Map. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Fetches credit note child voucher types once and caches them in
        /// creditNotesChildVoucherTypes. A null or empty cache triggers a fetch, so an empty result
        /// is fetched again on the next call.
        /// </summary>
        private void PopulateCreditNotesChildVoucherTypes()
        {
            try
            {
                if (creditNotesChildVoucherTypes == null || creditNotesChildVoucherTypes.Count == 0)
                {
                    IVoucherTypeBL voucherTypeBL = new VoucherTypeBL();
                    creditNotesChildVoucherTypes = voucherTypeBL.GetAllCreditNotesChildVouchers();
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while populating credit notes child voucher types. Exception " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Same template-editing pattern as the customer dropdown, for the Voucher_Type column. The
        /// list comes from creditNotesChildVoucherTypes, so the cache must be populated first; Load
        /// and the reset handler call PopulateCreditNotesChildVoucherTypes just before this. The
        /// source sheet is SALES_CHILD_VOUCHER_TYPES.
        /// </summary>
        private void SetSalesChildVoucherNameDropdownValues()
        {
            try
            {
                using (ExcelEngine xlsIOEngine = new ExcelEngine())
                {
                    IApplication application = xlsIOEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    worksheet.EnableSheetCalculations();
                    int currentDataStartRow = actualDataStartRow;
                    int endRowIndex = creditNotesSpreadSheet.ActiveGrid.RowCount + 0;

                    int voucherTypeIndex = -1;
                    if (endRowIndex > 0)
                    {
                        int columnCount = worksheet.UsedRange.Columns.Count();
                        for (int i = 1; i < columnCount; i++)
                        {
                            string cellValue = worksheet.Range[actualDataStartRow - 1, i].Value;
                            if ("Voucher_Type".ToUpper().Equals(cellValue.ToUpper()))
                            {
                                voucherTypeIndex = i;
                                break;
                            }
                        }
                    }

                    if (voucherTypeIndex != -1)
                    {
                        IDataValidation dataValidation = worksheet.Range[currentDataStartRow, voucherTypeIndex, endRowIndex, voucherTypeIndex].DataValidation;
                        // Sort works in place on the cached list, so every later reader of
                        // creditNotesChildVoucherTypes also sees it sorted.
                        creditNotesChildVoucherTypes.Sort();
                        int dropdownSourceSheetCount = workbook.Worksheets.Where(w => "SALES_CHILD_VOUCHER_TYPES".Equals(w.Name)).Count();
                        if (dropdownSourceSheetCount == 0)
                        {
                            workbook.Worksheets.Create("SALES_CHILD_VOUCHER_TYPES");
                        }
                        IWorksheet sourceSheet = workbook.Worksheets["SALES_CHILD_VOUCHER_TYPES"];
                        sourceSheet.Clear();
                        sourceSheet.Visibility = WorksheetVisibility.Hidden;
                        if (creditNotesChildVoucherTypes.Count > 0)
                        {
                            int rowCount = sourceSheet.UsedRange.Rows.Count();
                            IRange range = sourceSheet.Range;
                            int rowIndex = 0;
                            foreach (string voucherType in creditNotesChildVoucherTypes)
                            {
                                // Types are written from row 1 down column 1, one per row.
                                rowIndex++;
                                range[rowIndex, 1].Value = voucherType;
                            }
                            rowCount = sourceSheet.UsedRange.Rows.Count();
                            dataValidation.AllowType = ExcelDataType.User;
                            // The validation source is column 1, rows 1 through the used row
                            // count. For example, four types give rows 1 to 4.
                            dataValidation.DataRange = sourceSheet.UsedRange[1, 1, rowCount, 1];

                            dataValidation.ShowErrorBox = false;

                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                        }
                    }

                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting sales voucher type dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Returns the company list, fetching it only when the cached companies field is null or
        /// empty. Load calls it only to fill that field ahead of later use.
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
            catch (Exception e)
            {
                _logger.Error("Exception while getting copany list. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// A blank actionName leaves the current ActionName unchanged, while the bar value always
        /// goes back to 0. Errors are logged with the message only and swallowed, so a progress
        /// display failure never stops the caller.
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
        /// Sets IsFullMessage and returns the progress bar to its idle text and zero value. Like
        /// ResetProgressBarValue, it logs and swallows errors.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
        private void ResetProgressBar()
        {
            try
            {
                IsFullMessage = true;
                ResetProgressBarValue("No Action In Progress.");
            }
            catch (Exception e)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(e));
            }
        }

        /// <summary>
        /// Adds a dropdown of rounding-off ledger names for every column whose header in row 1
        /// reads "Rounding Off", ignoring case. Unlike the customer and voucher setters, the scan
        /// reads row 1 and includes the last used column. Nothing is done when ledgersMap has no
        /// rounding-off ledger list.
        /// </summary>
        private void SetRoundingOffDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("SalesRoundingOffLedgers"))
                {
                    return;
                }
                List<int> roundingOffColumnIndexes = new List<int>();
                using (ExcelEngine xlsIOEngine = new ExcelEngine())
                {
                    IApplication application = xlsIOEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];

                    if (creditNotesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int columns = worksheet.UsedRange.Columns.Count();
                        for (int i = 1; i <= columns; i++)
                        {
                            string cellValue = worksheet.Range[1, i].Value;
                            if ("Rounding Off".ToUpper().Equals(cellValue.ToUpper()))
                            {
                                roundingOffColumnIndexes.Add(i);
                            }
                        }
                    }

                    foreach (int columnIndex in roundingOffColumnIndexes)
                    {
                        // The validation is applied to a single cell per matched column: the row
                        // just above actualDataStartRow.
                        IDataValidation dataValidation = worksheet.Range[actualDataStartRow - 1, columnIndex].DataValidation;
                        List<string> accountNames = ledgersMap["SalesRoundingOffLedgers"].Select(l => l.Name).ToList();
                        accountNames.Sort();
                        // Every matched column rewrites the same hidden SALES_ROUNDING_OFF_LEDGERS
                        // sheet with the same sorted names. So all such columns share one list.
                        int dropdownSourceSheetCount = workbook.Worksheets.Where(w => "SALES_ROUNDING_OFF_LEDGERS".Equals(w.Name)).Count();
                        if (dropdownSourceSheetCount == 0)
                        {
                            workbook.Worksheets.Create("SALES_ROUNDING_OFF_LEDGERS");
                        }
                        IWorksheet sourceSheet = workbook.Worksheets["SALES_ROUNDING_OFF_LEDGERS"];
                        sourceSheet.Clear();
                        sourceSheet.Visibility = WorksheetVisibility.Hidden;
                        if (accountNames.Count > 0)
                        {
                            IRange range = sourceSheet.Range;
                            int rowIndex = 0;
                            foreach (string name in accountNames)
                            {
                                range[rowIndex += 1, 1].Value = name;
                            }
                            dataValidation.AllowType = ExcelDataType.User;
                            dataValidation.DataRange = sourceSheet.UsedRange;

                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;

                            // ErrorStyle is set, but ShowErrorBox is off just above, so
                            // out-of-list values are still accepted.
                            dataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }

                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting expense dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Form load handler. The order matters in three ways. Ledgers must be loaded before the
        /// GSTIN maps and dropdown setters that read ledgersMap. Voucher types must be cached
        /// before their dropdown is built. All the dropdown setters must have saved the template
        /// before creditNotesSpreadSheet opens it at the end. Any exception is logged and shown in
        /// a message rather than rethrown, so the form still opens.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
        private void CreditNotesForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Application.ThreadException is a static event, so after this subscription
                // unhandled exceptions on the UI thread anywhere in the application reach this
                // form's handler.
                Application.ThreadException += new ThreadExceptionEventHandler(CreditNoteFormExceptionHandlingMethod);

                // The window title shows the company and port only when company metadata is
                // present; otherwise the designer title stays.
                if (EntityMetadata != null && !string.IsNullOrWhiteSpace(EntityMetadata.CompanyName))
                    this.Text = EntityMetadata.CompanyName + " - CreditNotes - ODBC Port: " + EntityMetadata.TallyServerPort;

                SetSheetMaxRowCount();
                creditNotesSpreadSheet.AllowFiltering = true;

                creditNotesSpreadSheet.ActiveSheet.UsedRange.AutofitColumns();
                creditNotesSpreadSheet.ActiveSheet.UsedRange.AutofitRows();
                creditNotesSpreadSheet.ActiveGrid.ShowComment = true;
                creditNotesSpreadSheet.HistoryManager.Enabled = true;
                // The CheckStateChanged handler copies this box into doRunTimeChecks. If the box
                // is already unchecked no event fires, and doRunTimeChecks keeps its current
                // value.
                cbRunTimeChecks.Checked = false;

                // Runs before any dropdown setter opens CsvTemplateFilePath, so they all start
                // from the same template file.
                ClearTemplateFile();
                PopulateRequiredLedgers();
                SetGstInToCustomerNameMap();
                PopulateCreditNotesChildVoucherTypes();
                SetSalesChildVoucherNameDropdownValues();
                GetCompanyList();
                SetTaxDropdownValues();
                SetExpenseDropdownValues();
                SetRoundingOffDropdownValues();
                SetCustomerNameDropdownValues();
                SetSalesLedgerNameDropdownValues();
                SetNatureOfReturnDropdownValues();

                ResetProgressBar();

                // Opening last loads the template with every dropdown written by the setters
                // above.
                creditNotesSpreadSheet.Open(CsvTemplateFilePath);
            }
            catch (Exception ex)
            {
                string error = "Exception while loading the Credit Notes form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(error);
                ShowErrorMessage(error, false);
            }
        }

        /// <summary>
        /// Keeps doRunTimeChecks in step with the checkbox so other code can read the flag without
        /// touching the control.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
        private void cbRunTimeChecks_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                doRunTimeChecks = cbRunTimeChecks.Checked;
            }
            catch (Exception ex)
            {
                string error = "Exception while handling runtime checks checkbox event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(error);
                ShowErrorMessage(error, false);
            }
        }

        /// <summary>
        /// Returns both summary labels to their bare captions, with no count or amount after the
        /// colon.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
        private void ResetSummary()
        {
            try
            {
                lblTotalRecord.Text = "Total Records: ";
                lblTotalAmount.Text = "Total Amount: ";
            }
            catch (Exception e)
            {
                _logger.Error("Exception while resetting the summary. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Reset handler. Reopening the template replaces whatever the grid held. The dropdown
        /// setters then take their row range from the freshly opened grid and rewrite the template
        /// file. Ledgers and GSTIN maps are not reloaded here; the cached ledgersMap and maps from
        /// the last load are reused.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
        private void toggleResetButton_ToggleStateChanged(object sender, ToggleStateChangedEventArgs e)
        {
            try
            {
                creditNotesSpreadSheet.Open(CsvTemplateFilePath);
                PopulateCreditNotesChildVoucherTypes();
                SetSalesChildVoucherNameDropdownValues();
                SetTaxDropdownValues();
                SetExpenseDropdownValues();
                SetRoundingOffDropdownValues();
                SetCustomerNameDropdownValues();
                SetSalesLedgerNameDropdownValues();
                SetNatureOfReturnDropdownValues();
                ResetSummary();
            }
            catch (Exception ex)
            {
                string error = "Exception while resetting the credit notes spread sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(error);
                ShowErrorMessage(error, false);
            }
        }

        /// <summary>
        /// The selected round-off mode is held only as the split button's caption. This returns
        /// that text for numberUtility to interpret.
        /// </summary>
        private string GetCurrentRoundOffValue()
        {
            try
            {
                return splitRoundOffButton.Text;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting current round off value. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Applies the picked round-off mode to every data row and refreshes the grand total label.
        /// Headers are read from row 1 with a 0-based loop, and matches are stored 1-based. Total
        /// at i gives totalColumnIndex i+1 and roundOffColumnIndex i, the column just left of
        /// Total. For example, Total as the 12th header (i=11) gives Total = 12 and RoundOff = 11.
        /// Narration sets narrationColumnIndex the same way.
        /// </summary>
        private void splitRoundOffButton_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                string newRoundOffValue = e.ClickedItem.Text;
                splitRoundOffButton.Text = newRoundOffValue;

                int columnCount = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int i = 0; i < columnCount; i++)
                {
                    if ("Total".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        totalColumnIndex = i + 1;
                        roundOffColumnIndex = i;
                    }

                    if ("Narration".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        narrationColumnIndex = i + 1;
                    }
                }

                // The index fields are form-level and are only assigned when a header matches.
                // These -1 checks rely on that starting value.
                if (totalColumnIndex == -1)
                {
                    string error = "Total column does not exists.";
                    ShowErrorMessage(error, true);
                    return;
                }

                if (roundOffColumnIndex == -1)
                {
                    string error = "RoundOff column does not exists.";
                    ShowErrorMessage(error, true);
                    return;
                }

                if (narrationColumnIndex == -1)
                {
                    string error = "Narration column does not exists.";
                    ShowErrorMessage(error, true);
                    return;
                }

                int rowCount = creditNotesSpreadSheet.ActiveGrid.RowCount;

                decimal totalAmount = 0;
                // Rows run from actualDataStartRow to the grid row count inclusive. They stop at
                // the first row that is blank across all header columns, so rows after a gap are
                // not recomputed.
                for (int i = actualDataStartRow; i < rowCount + 1; i++)
                {
                    if (creditNotesSpreadSheet.ActiveSheet.Range[i, 1, i, columnCount].IsBlank)
                    {
                        break;
                    }
                    decimal voucherTotal = 0;
                    // The voucher total sums the columns strictly between Narration and RoundOff.
                    // For example, Narration at 5 and RoundOff at 11 sum columns 6 to 10, each
                    // read through RoundingCellValue.
                    for (int j = narrationColumnIndex + 1; j < roundOffColumnIndex; j++)
                    {
                        decimal voucherAmount = RoundingCellValue(i, j);
                        voucherTotal += voucherAmount;
                    }

                    // numberUtility splits the summed amount into a total and a round-off value
                    // according to the selected mode text.
                    numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), voucherTotal, out decimal totalValue, out decimal roundOffValue);
                    creditNotesSpreadSheet.ActiveSheet.Range[i, totalColumnIndex].Value = totalValue.ToString();
                    // InvalidateCell makes the grid repaint the cell whose value was changed
                    // through the sheet model.
                    creditNotesSpreadSheet.ActiveGrid.InvalidateCell(i, totalColumnIndex);
                    creditNotesSpreadSheet.ActiveSheet.Range[i, roundOffColumnIndex].Value = roundOffValue.ToString();
                    creditNotesSpreadSheet.ActiveGrid.InvalidateCell(i, roundOffColumnIndex);

                    // The grand total adds the total just written back into the cell. A cell that
                    // does not parse as a decimal is left out of the sum.
                    if (decimal.TryParse(creditNotesSpreadSheet.ActiveSheet.Range[i, totalColumnIndex].Value, out decimal rowTotalAmount))
                    {
                        totalAmount += rowTotalAmount;
                    }
                }

                string totalAmountDisplayString = stringUtility.GetLocalCurrencyData(totalAmount);
                lblTotalAmount.Text = "Total Amount: " + totalAmountDisplayString;
            }
            catch (Exception ex)
            {
                string error = "Exception while handling drop down item clicked event of the split round off button. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(error);
                ShowErrorMessage(error, false);
            }
        }

        /// <summary>
        /// Reports whether any result row has the status "Failed", matched exactly and
        /// case-sensitively. It checks as many rows from actualDataStartRow as ResultDataTable has
        /// rows, reading the column at statusColumnIndex.
        /// </summary>
        private bool HasAnyFailedRecords()
        {
            try
            {
                bool hasFailedRecords = false;
                for (int i = actualDataStartRow; i < actualDataStartRow + ResultDataTable.Rows.Count; i++)
                {
                    string status = creditNotesSpreadSheet.ActiveSheet.Range[i, statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(status) && "Failed".Equals(status))
                    {
                        hasFailedRecords = true;
                    }
                }

                return hasFailedRecords;
            }
            catch (Exception e)
            {
                string error = "Exception while checking has any failed records. Exception: " + ExceptionUtility.GetExceptionDetail(e);
                _logger.Error(error);
                throw;
            }
        }

        /// <summary>
        /// Strips the sheet down to failed rows and reloads it from a new file. Rows with any
        /// non-blank status other than "Failed" are deleted, while rows with a blank status are
        /// kept. The trimmed workbook is saved under AppDataFolder\Input with a timestamp name to
        /// the second, then opened so the grid shows it.
        /// </summary>
        private void ReloadFailedEntries()
        {
            try
            {
                if (!HasAnyFailedRecords())
                {
                    ShowSuccessMessage("There are no Failed records in Sheet.");
                    return;
                }

                for (int i = actualDataStartRow; i < actualDataStartRow + ResultDataTable.Rows.Count; i++)
                {
                    string status = creditNotesSpreadSheet.ActiveSheet.Range[i, statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(status) && !"Failed".Equals(status))
                    {
                        // DeleteRow shifts the following rows up, so i is decremented to recheck
                        // the same index. For example, statuses Success, Failed, Success at rows 2
                        // to 4: row 2 is deleted, row 2 now holds Failed and is kept, then the
                        // next Success moves to row 3 and is deleted.
                        creditNotesSpreadSheet.ActiveSheet.DeleteRow(i);
                        i--;
                    }
                }

                string tempFolderPath = Path.Combine(AppDataFolder, "Input");
                string excelFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
                tempFolderPath = Path.Combine(tempFolderPath, excelFileName);
                creditNotesSpreadSheet.Workbook.SaveAs(tempFolderPath);
                creditNotesSpreadSheet.Open(tempFolderPath);
            }
            catch (Exception e)
            {
                string error = "Exception while reloading failed entries. Exception: " + ExceptionUtility.GetExceptionDetail(e);
                _logger.Error(error);
                throw;
            }
        }

        /// <summary>
        /// Fills Customer_Name and Place_of_Supply from each row's Customer_GSTIN using
        /// GSTINToCustomerMap. Headers must match exactly in row 1, and all three columns must be
        /// found. A known GSTIN overwrites both cells, and a blank ledger name or state clears the
        /// matching cell. An unknown GSTIN leaves the row untouched.
        /// </summary>
        private void PopulateCustomerDetailFromGSTIN()
        {
            try
            {
                int rowCount = creditNotesSpreadSheet.ActiveGrid.RowCount; ;
                if (rowCount > 0)
                {
                    int columns = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < columns; i++)
                    {
                        if ("Customer_Name".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            customerNameColumnIndex = i + 1;
                        }
                        else if ("Customer_GSTIN".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            customerGstInColumnIndex = i + 1;
                        }
                        else if ("Place_of_Supply".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            placeOfSupplyColumnIndex = i + 1;
                        }
                    }

                    if (customerNameColumnIndex != -1 && customerGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1)
                    {
                        // The loop stops before rowCount, so the grid's last row index is not
                        // visited.
                        for (int i = actualDataStartRow; i < rowCount; i++)
                        {
                            string customerGstin = creditNotesSpreadSheet.ActiveSheet.Range[i, customerGstInColumnIndex].Value;
                            
                            if (GSTINToCustomerMap.ContainsKey(customerGstin))
                            {
                                if (GSTINToCustomerMap[customerGstin] != null)
                                {
                                    Ledger partyLedger = GSTINToCustomerMap[customerGstin];
                                    if (!string.IsNullOrWhiteSpace(partyLedger.Name))
                                    {
                                        creditNotesSpreadSheet.ActiveSheet.Range[i, customerNameColumnIndex].Value = partyLedger.Name;
                                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(i, customerNameColumnIndex);
                                    }
                                    else
                                    {
                                        creditNotesSpreadSheet.ActiveSheet.Range[i, customerNameColumnIndex].Value = string.Empty;
                                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(i, customerNameColumnIndex);
                                    }
                                    if (!string.IsNullOrWhiteSpace(partyLedger.State))
                                    {
                                        // Place of supply is taken from the ledger's State field,
                                        // not derived from the GSTIN digits.
                                        creditNotesSpreadSheet.ActiveSheet.Range[i, placeOfSupplyColumnIndex].Value = partyLedger.State;
                                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(i, placeOfSupplyColumnIndex);
                                    }
                                    else
                                    {
                                        creditNotesSpreadSheet.ActiveSheet.Range[i, placeOfSupplyColumnIndex].Value = string.Empty;
                                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(i, placeOfSupplyColumnIndex);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting customer name from GSTIN. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Dispatches the generic actions menu by the clicked item's exact text, and always shows
        /// that text on the button. Unknown text does nothing else. There is no try/catch here, so
        /// exceptions rethrown by the called methods leave this event handler and go through
        /// WinForms' UI-thread exception path, which Load subscribes to.
        /// </summary>
        private void splitGenericActoions_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            string selectedItem = e.ClickedItem.Text;

            splitGenericActoions.Text = selectedItem;

            switch (selectedItem)
            {
                case "Load Failed Entries":
                    ReloadFailedEntries();
                    break;
                case "Refresh Ledgers":
                    // Only ledgersMap is refreshed. The GSTIN maps keep what they were built from
                    // until Load runs again, and the template dropdowns until the next load or
                    // reset.
                    ClearRequiredLedgers();
                    PopulateRequiredLedgers();
                    ShowSuccessMessage("Ledgers are refreshed successfully.");
                    break;
                case "Set Customer Detail From GSTIN":
                    PopulateCustomerDetailFromGSTIN();
                    break;
                case "Set Customer Name From Alias Name":
                    SetCustomerNameFromAliasName();
                    break;
                case "Set Place Of Supply From GSTIN":
                    PopulatePlaceOfSupplyFromGSTIN();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Fills only blank Place_of_Supply cells, using the first two characters of the row's
        /// Customer_GSTIN as a key into GstInUtility's state map. For example, a GSTIN beginning
        /// "27" looks up key "27" and writes the mapped value. Rows with a short or blank GSTIN, or
        /// a code not in the map, stay blank. Existing values are never overwritten.
        /// </summary>
        private void PopulatePlaceOfSupplyFromGSTIN()
        {
            try
            {
                int rowCount = creditNotesSpreadSheet.ActiveGrid.RowCount; ;
                if (rowCount > 0)
                {
                    int columns = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < columns; i++)
                    {
                        if ("Customer_GSTIN".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            customerGstInColumnIndex = i + 1;
                        }
                        else if ("Place_of_Supply".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            placeOfSupplyColumnIndex = i + 1;
                        }
                    }

                    if (customerGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1)
                    {
                        // As in PopulateCustomerDetailFromGSTIN, the last grid row index is
                        // excluded by the < rowCount bound.
                        for (int i = actualDataStartRow; i < rowCount; i++)
                        {
                            string customerGstin = creditNotesSpreadSheet.ActiveSheet.Range[i, customerGstInColumnIndex].Value;
                            string placeOfSupply = creditNotesSpreadSheet.ActiveSheet.Range[i, placeOfSupplyColumnIndex].Value;
                            
                            if (string.IsNullOrWhiteSpace(placeOfSupply) && !string.IsNullOrWhiteSpace(customerGstin) && customerGstin.Length >= 2)
                            {
                                string stateCode = customerGstin.Substring(0, 2);
                                var stateAndGstNumberMap = new GstInUtility().GetStateAndGstNumberMap();
                                if (stateAndGstNumberMap.ContainsKey(stateCode))
                                {
                                    placeOfSupply = stateAndGstNumberMap[stateCode];
                                    creditNotesSpreadSheet.ActiveSheet.Range[i, placeOfSupplyColumnIndex].Value = placeOfSupply;
                                    creditNotesSpreadSheet.ActiveGrid.InvalidateCell(i, placeOfSupplyColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while populating place of supply from GSTIN. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Replaces CustomerAliasNameMap wholesale with the party ledgers keyed as LedgerBL returns
        /// them. Nothing is merged with an earlier map.
        /// </summary>
        private void PopulateCustomerAliasNameMap()
        {
            try
            {
                ILedgerBL ledgerBL = new LedgerBL();
                CustomerAliasNameMap = ledgerBL.GetSalesPartyNameLedgersWithAliasName();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while populatig customer name from alias. Exception: " + ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }
    }
}
