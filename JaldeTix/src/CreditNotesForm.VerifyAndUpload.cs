/*
 * Turns the credit-notes grid into one XML request per row and sends each request through
 * uiHelper. The verify click checks that the two companies match, fills blank Voucher_Type cells,
 * and validates through PopulateResultDataTableAndValidateData(true). The upload click repeats the
 * match check and validates with false, then walks ResultDataTable: Validator, the optional
 * PreProcessorUploader, GetCreditNotesRequest and uiHelper.SendRequest for each row, then a
 * timestamped result CSV. Helpers locate columns by scanning header text and store them in shared
 * index fields, using actualDataStartRow as the first data row. ShowProgressBar sets ActionName,
 * TotalRecordsCount and IsFullMessage, which progressBar_ValueChanged reads when it builds the
 * bar's text.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using JaldeTix.Helper.Interface;
using log4net;
using PreProcessorLoader.Interface;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator.Interface;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Syncfusion.Windows.Forms;
using Utility;
using Utility.Interface;
using System.Reflection;
using ExcelDataUtility;
using System.Windows.Forms;
using global::Utility.ExceptionHelper;
using System.IO;
using System.Diagnostics;
using Syncfusion.Windows.Forms.Tools;

namespace JaldeTix
{
    public partial class CreditNotesForm : Form
    {

        /// <summary>
        /// Finds the "Customer_Name" header, loads CustomerAliasNameMap if it is empty, then
        /// overwrites each data cell whose value is a map key with its non-blank mapped value.
        /// Cells with no key, or with a blank mapped value, keep their text. The success message
        /// appears whenever nothing throws, including when the header is missing or the map stays
        /// empty. Any exception is logged and rethrown to the caller.
        /// </summary>
        private void SetCustomerNameFromAliasName()
        {
            try
            {
                int rowCount = creditNotesSpreadSheet.ActiveGrid.RowCount;
                if (rowCount > 0)
                {
                    int columnCount = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                    {
                        if ("Customer_Name".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                        {
                            // The loop index is 0-based into Columns, while Range takes 1-based
                            // columns, so a header at Columns[2] is stored as 3. The field is
                            // assigned only on a match, so the -1 test below depends on the value
                            // it already held.
                            customerNameColumnIndex = columnIndex + 1;
                            break;
                        }
                    }
                    if (customerNameColumnIndex != -1)
                    {
                        // Loads the map only when it is null or empty. The second check below is
                        // still needed because loading may leave it empty, and the loop is then
                        // skipped.
                        if (CustomerAliasNameMap == null || !CustomerAliasNameMap.Any())
                        {
                            PopulateCustomerAliasNameMap();
                        }

                        if (CustomerAliasNameMap != null && CustomerAliasNameMap.Any())
                        {
                            // The rows scanned run from actualDataStartRow up to, but not
                            // including, the grid's RowCount.
                            for (int rowIndex = actualDataStartRow; rowIndex < rowCount; rowIndex++)
                            {
                                string name = creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].Value;
                                if (CustomerAliasNameMap.ContainsKey(name))
                                {
                                    string aliasName = CustomerAliasNameMap[name];
                                    if (!string.IsNullOrWhiteSpace(aliasName))
                                    {
                                        creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].Value = aliasName;
                                        // Invalidating the cell makes the grid repaint the changed
                                        // value.
                                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerNameColumnIndex);
                                    }
                                }
                            }
                        }
                    }
                }
                ShowSuccessMessage("Customer Name is successfully set from Alias Name.");
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting customer name from alias name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fills blank Voucher_Type cells with one default type. With exactly one child voucher
        /// type, that type is used. With several, only an exact, case-sensitive "Credit Note" entry
        /// is used, and without it the method logs and returns. A null or empty list changes
        /// nothing. Cells that already hold a value are kept. Exceptions are logged and rethrown.
        /// </summary>
        private void SetDefaultVoucherType()
        {
            try
            {
                if (creditNotesChildVoucherTypes != null && creditNotesChildVoucherTypes.Count() == 1)
                {
                    string creditNotesVoucherType = creditNotesChildVoucherTypes[0];
                    int rowCount = creditNotesSpreadSheet.ActiveGrid.RowCount;
                    if (rowCount > 0)
                    {
                        int columnCount = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                        for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                        {
                            if ("Voucher_Type".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                            {
                                // Stores the 1-based column, as in the other header scans. A
                                // missing header leaves the field at its previous value.
                                creditNoteChildVoucherTypeColumnIndex = columnIndex + 1;
                                break;
                            }
                        }

                        // The upper bound here includes rowCount. The loop stops at the first row
                        // that is blank across columns 1..columnCount, so rows after a gap are
                        // never filled.
                        for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                        {
                            bool isBlankRow = creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank;
                            if (isBlankRow) break;

                            // A cell is written only when the column was found and the cell is
                            // null, empty or whitespace.
                            if (creditNoteChildVoucherTypeColumnIndex != -1 && string.IsNullOrWhiteSpace(creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, creditNoteChildVoucherTypeColumnIndex].Value))
                            {
                                creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, creditNoteChildVoucherTypeColumnIndex].Value = creditNotesVoucherType.ToString();
                                creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, creditNoteChildVoucherTypeColumnIndex);
                            }
                        }
                    }
                }
                else if (creditNotesChildVoucherTypes != null && creditNotesChildVoucherTypes.Count() > 1)
                {
                    // Returns null when no entry equals "Credit Note" exactly, and that null is
                    // caught by the whitespace check below.
                    var creditNoteVoucherType = creditNotesChildVoucherTypes
                    .FirstOrDefault(s => s.Equals("Credit Note"));

                    if (string.IsNullOrWhiteSpace(creditNoteVoucherType))
                    {
                        _logger.Info("creditNotesChildVoucherType is null, empty or whitespace. Not able to set Credit Note as Voucher Type.");
                        return;
                    }

                    int rowCount = creditNotesSpreadSheet.ActiveGrid.RowCount;
                    if (rowCount > 0)
                    {
                        int columnCount = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                        for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                        {
                            if ("Voucher_Type".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                            {
                                creditNoteChildVoucherTypeColumnIndex = columnIndex + 1;
                                break;
                            }
                        }

                        // Same row walk as the single-type branch: stop at the first fully blank
                        // row and fill only blank voucher cells.
                        for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                        {
                            bool isBlankRow = creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, 1, rowIndex, columnCount].IsBlank;
                            if (isBlankRow) break;

                            if (creditNoteChildVoucherTypeColumnIndex != -1 && string.IsNullOrWhiteSpace(creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, creditNoteChildVoucherTypeColumnIndex].Value))
                            {
                                creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, creditNoteChildVoucherTypeColumnIndex].Value = creditNoteVoucherType.ToString();
                                creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, creditNoteChildVoucherTypeColumnIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting default voucher type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Records the action name, the total and the full-message flag for
        /// progressBar_ValueChanged to read, then resets the bar. Maximum is set before Value is
        /// reset to 0. Errors are only logged, so a failure here does not stop the upload.
        /// </summary>
        private void ShowProgressBar(string actionName, int totalRecordsCount, bool isFullMessage = false)
        {
            try
            {
                ActionName = actionName;
                TotalRecordsCount = totalRecordsCount;
                IsFullMessage = isFullMessage;
                progressBar.Maximum = totalRecordsCount;
                progressBar.Value = 0;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// The company check runs first, so nothing changes if it fails. SetDefaultVoucherType runs
        /// before validation, so the validator sees the filled-in voucher types. Blank and
        /// duplicate header exceptions get short messages showing the header index or name. Any
        /// other exception shows its full detail.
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
            catch (BlankColumnNameException blankColumnNameException)
            {
                _logger.Error("Blank column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(blankColumnNameException));
                ShowErrorMessage("Sales sheet has blank header. Header Index: " + blankColumnNameException.ColumnIndex.ToString(), true);
            }
            catch (DuplicateColumnException duplicateColumnException)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(duplicateColumnException));
                ShowErrorMessage("Sales sheet has duplicate header: " + duplicateColumnException.ColumnName, true);
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while verifying the input sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// The save runs before the clear, so the grid contents are written out before they are
        /// cleared. Errors are logged and swallowed, so the upload that calls this goes on even if
        /// saving fails.
        /// </summary>
        private void SaveAndClearTemplateFile()
        {
            try
            {
                SaveTemplateFile();
                ClearTemplateFile();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving and clearing template file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Delegates the comparison to uiHelper using EntityMetadata. Exceptions are rethrown, so
        /// the calling click handler reports them.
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

        /// <summary>
        /// Upload flow: company check, validation, an empty-table check, progress setup, an
        /// optional template save and clear, per-row processing, status counting, CSV export, then
        /// an offer to open the CSV. Every exit before the loop returns without sending anything.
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

                // If any error, do not proceed for upload.
                if (!PopulateResultDataTableAndValidateData(false))
                {
                    // When validation returns false, the upload stops here without showing a
                    // message.
                    return;
                }

                if (ResultDataTable.Rows.Count == 0)
                {
                    ShowErrorMessage("No data found to upload. Kindly enter valid data.", true);
                    return;
                }

                // Sizes the progress bar to every row in ResultDataTable, including rows that are
                // skipped later.
                ShowProgressBar("Upload", ResultDataTable.Rows.Count);
                // The template file is saved and cleared only when CreditNotesEntities is null or
                // empty.
                if (CreditNotesEntities == null || !CreditNotesEntities.Any())
                    SaveAndClearTemplateFile();

                string resultCSVFilePath = Path.Combine(AppDataFolder, "Output");
                // The file name is built from the current local day, month, year, hours, minutes
                // and seconds. It lands in the Output folder under AppDataFolder, so two uploads
                // within the same second produce the same path.
                string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                resultCSVFilePath = Path.Combine(resultCSVFilePath, fileName);

                // A 1-based counter used only in log lines. It is not advanced for skipped rows.
                // With rows A (NotStarted), B (already done) and C (NotStarted), A logs as #1, B
                // as #2 and C again as #2.
                int rowCount = 1;
                foreach (DataRow row in ResultDataTable.Rows)
                {
                    _logger.Info($"*****************START PROCESSING ROW #{rowCount}***********************");
                    // Runs on every row before the Status test, including rows that are then
                    // skipped.
                    Validator.Validate(row, EntityMetadata);
                    // Only rows whose Status reads exactly "NotStarted" are processed. Skipped
                    // rows also do not advance the progress bar.
                    if (!"NotStarted".Equals(row["Status"].ToString()))
                    {
                        _logger.Info($"*****************ROW #{rowCount} IS ALREADY PROCEED. SKIPPING THE PROCESSING.***********************");
                        continue;
                    }
                    if (PreProcessorUploader != null)
                    {
                        _logger.Info("Start Preprocessing the row.");
                        PreProcessorUploader.Process(row);
                        _logger.Info("Successfull preprocessed the row.");
                    }
                    // Upload catches its own errors and marks the row Failed, so one bad row does
                    // not stop the loop.
                    Upload(row);
                    IncrementProgressBarValue(1);
                    _logger.Info($"*****************END PROCESSING ROW #{rowCount}***********************");
                    rowCount++;
                }

                int successRecordsCount = 0, failedRecordsCount = 0;
                // Counts run after the loop, so they reflect every row's final Status before the
                // table is exported.
                PopulateUploadStatusDetails(out successRecordsCount, out failedRecordsCount);
                uiHelper.Export(resultCSVFilePath, ResultDataTable);
                if ((MessageBox.Show("Upload Completed!." + "\n" + "Result CSV is also generated at " + resultCSVFilePath + ". Do you want to Open it?", "Success",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk)) == DialogResult.Yes)
                {
                    // Runs only when the user answers Yes, and passes the CSV path straight to
                    // Process.Start.
                    Process.Start(resultCSVFilePath);
                }
            }
            catch (BlankColumnNameException blankColumnNameException)
            {
                _logger.Error("Blank column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(blankColumnNameException));
                ShowErrorMessage("Sales sheet has blank header. Header Index: " + blankColumnNameException.ColumnIndex.ToString(), true);
            }
            catch (DuplicateColumnException duplicateColumnException)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(duplicateColumnException));
                ShowErrorMessage("Sales sheet has duplicate header: " + duplicateColumnException.ColumnName, true);
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while uploading the file. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Opens the template workbook at CsvTemplateFilePath in its own ExcelEngine and finds the
        /// "Nature_of_Return" header, compared case-insensitively in row actualDataStartRow - 1. It
        /// writes the sorted return list to a hidden sheet of the same name. It then binds a list
        /// validation on that column, from actualDataStartRow to the grid's RowCount, to the hidden
        /// sheet's data, and saves back to the same path. Exceptions are logged and rethrown.
        /// </summary>
        private void SetNatureOfReturnDropdownValues()
        {
            try
            {
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet firstWorksheet = workbook.Worksheets[0];

                    workbook.CalculationOptions.CalculationMode = ExcelCalculationMode.Automatic;

                    // The validation covers rows up to the grid's RowCount, not the workbook's
                    // used range.
                    int rowIndex = actualDataStartRow;
                    int rowCount = creditNotesSpreadSheet.ActiveGrid.RowCount;
                    int natureOfReturnColIndex = -1;
                    if (rowCount > 0)
                    {
                        int columnCount = firstWorksheet.UsedRange.Columns.Count();
                        for (int colIndex = 1; colIndex < columnCount; colIndex++)
                        {
                            if ("Nature_of_Return".ToUpper().Equals(firstWorksheet.Range[actualDataStartRow - 1, colIndex].Value.ToUpper()))
                            {
                                natureOfReturnColIndex = colIndex;
                                break;
                            }
                        }
                    }

                    if (natureOfReturnColIndex != -1)
                    {
                        IDataValidation dataValidation = firstWorksheet.Range[rowIndex, natureOfReturnColIndex, rowCount, natureOfReturnColIndex].DataValidation;
                        List<string> natureOfReturnList = GetNatureOfReturnList();

                        // The sheet is created only if it does not already exist, so repeated
                        // calls reuse it. The Clear below removes the previous list so entries do
                        // not pile up.
                        if (workbook.Worksheets.Where(w => "Nature_of_Return".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("Nature_of_Return");
                        }

                        IWorksheet listWorksheet = workbook.Worksheets["Nature_of_Return"];
                        listWorksheet.Clear();
                        // Hiding the sheet leaves its values available to the dropdown while
                        // keeping them off screen.
                        listWorksheet.Visibility = WorksheetVisibility.Hidden;

                        // GetNatureOfReturnList always returns seven entries, so this branch is
                        // always taken.
                        if (natureOfReturnList.Count > 0)
                        {
                            IRange range = listWorksheet.Range;

                            int startingListRowIndex = 0;
                            foreach (string natureOfReturn in natureOfReturnList)
                            {
                                // The pre-increment puts the first entry in row 1, because Range
                                // indexes start at 1. Seven entries fill rows 1 through 7 of
                                // column 1.
                                range[++startingListRowIndex, 1].Value = natureOfReturn;
                            }

                            dataValidation.AllowType = ExcelDataType.User;
                            // The dropdown source is the used range of the hidden sheet, which
                            // after Clear holds only the entries just written.
                            dataValidation.DataRange = listWorksheet.UsedRange;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            // With the error box off, Excel does not reject typed values that are
                            // not in the list.
                            dataValidation.ShowErrorBox = false;
                        }
                    }

                    // Save the file in the given path
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting nature of return dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns the seven fixed return types in sorted order. Each entry starts with a two-digit
        /// prefix from 01 to 07, so the sort keeps the order in which they are written. Exceptions
        /// are logged and rethrown.
        /// </summary>
        private List<string> GetNatureOfReturnList()
        {
            try
            {
                List<string> natureOfReturnList = new List<string>()
                {
                    "01-Sales Return",
                    "02-Post Sale Discount",
                    "03-Deficiency in Services",
                    "04-Correction in Invoice",
                    "05-Change in POS",
                    "06-Finalization of Provisional assessment",
                    "07-Others"
                };
                return natureOfReturnList
                    .OrderBy(s => s)
                    .ToList();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting nature of return list. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Builds and sends the request for one row. Only a TransactionType equal to "CREDITNOTE",
        /// ignoring case, is accepted. Any exception, from here or from GetCreditNotesRequest, is
        /// caught here: the row's StatusComments gets the detail and its Status becomes "Failed",
        /// and nothing is rethrown.
        /// </summary>
        private void Upload(DataRow row)
        {
            try
            {
                string transactionType = row["TransactionType"].ToString();
                if (string.IsNullOrWhiteSpace(transactionType))
                {
                    throw new Exception("Invalid Transaction Type. It is null, empty or whitespace.");
                }

                string reqXml = string.Empty;
                if (transactionType.ToUpper() == "CREDITNOTE")
                {
                    reqXml = GetCreditNotesRequest(row);
                }
                else
                {
                    throw new Exception("Invalid Transaction Type.");
                }

                // A blank request is not sent.
                if (!string.IsNullOrWhiteSpace(reqXml))
                {
                    uiHelper.SendRequest(row, reqXml);
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while uploading the data into tally. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                row["StatusComments"] = errorMessage;
                row["Status"] = "Failed";
                _logger.Error(errorMessage);
            }
        }

        /// <summary>
        /// Produces the request XML for one row from two embedded resources. CN.xml is the voucher
        /// body and DynamicCN.xml is one ledger entry. Placeholders are filled from the row, the
        /// customer's ledger record and the company master. Then one ledger fragment is added per
        /// non-blank, non-zero ledger column. Exceptions are logged and rethrown, so Upload marks
        /// the row Failed.
        /// </summary>
        private string GetCreditNotesRequest(DataRow row)
        {
            try
            {
                var assembly = Assembly.GetExecutingAssembly();
                // Both readers are created up front, and each is disposed by its own using block
                // once it has been read.
                StreamReader reader = new StreamReader(assembly.GetManifestResourceStream(("JaldeTix.XmlRequestTemplate.CN.xml")));
                StreamReader dynamicReqTemplateReader = new StreamReader(assembly.GetManifestResourceStream(("JaldeTix.XmlRequestTemplate.DynamicCN.xml")));

                string reqTemplateString = string.Empty;
                string dynamicReqTemplateString = string.Empty;
                using (reader)
                {
                    reqTemplateString = reader.ReadToEnd();
                }

                // With no Invoice_Number, the bill-allocation block is removed from the template.
                if (string.IsNullOrWhiteSpace(row["Invoice_Number"].ToString()))
                {
                    // Uses the first opening tag and the first closing tag. For
                    // "A<BILLALLOCATIONS.LIST>x</BILLALLOCATIONS.LIST>B" the result is "A", a
                    // newline, then "B". The template is left as is unless both tags are found.
                    int startingIndexOfBillAllocationList = reqTemplateString.IndexOf("<BILLALLOCATIONS.LIST>");
                    int endingIndexOfBillAllocationList = reqTemplateString.IndexOf("</BILLALLOCATIONS.LIST>");
                    if (startingIndexOfBillAllocationList != -1 && endingIndexOfBillAllocationList != -1)
                    {
                        string partA = reqTemplateString.Substring(0, startingIndexOfBillAllocationList);
                        string partB = reqTemplateString.Substring(endingIndexOfBillAllocationList + "</BILLALLOCATIONS.LIST>".Length);
                        reqTemplateString = partA + Environment.NewLine + partB;
                    }
                }

                using (dynamicReqTemplateReader)
                {
                    dynamicReqTemplateString = dynamicReqTemplateReader.ReadToEnd();
                }

                // Collects the names of the ledger columns that follow Narration. That is the
                // Sales, Expenses / Income and Duties and Taxes counts plus one, because the
                // inclusive bound adds offset. With Narration at ordinal 5 and counts 3, 2 and 2,
                // j runs from 6 to 13, giving 8 columns.
                List<string> salesLedgerNames = new List<string>();
                int narrationColIndex = row.Table.Columns["Narration"].Ordinal;
                int salesLedgerCount = PreProcessorLoader.GetInputLedgers()["Sales"].Count();
                int expensesLedgerCount = PreProcessorLoader.GetInputLedgers()["Expenses / Income"].Count();
                int dutiesAndTaxesLedgerCount = PreProcessorLoader.GetInputLedgers()["Duties and Taxes"].Count();
                int offset = 1;
                for (int j = narrationColIndex + 1; j <= narrationColIndex + salesLedgerCount + expensesLedgerCount + dutiesAndTaxesLedgerCount + offset; j++)
                {
                    salesLedgerNames.Add(row.Table.Columns[j].ColumnName);
                }

                // Rounds half away from zero: 10.005 becomes 10.01 and -10.005 becomes -10.01,
                // where banker's rounding would give 10.00.
                decimal total = Convert.ToDecimal(row["Total"]);

                total = decimal.Round(total, 2, MidpointRounding.AwayFromZero);

                string buyerCompany = row["CompanyName"].ToString();

                // Order matters for placeholders that are prefixes of others. The numbered
                // @CustomerAddress1..3 and @BuyerAddress1..4 are replaced before @CustomerAddress
                // and @BuyerAddress. Otherwise "@CustomerAddress1" would become the full address
                // followed by "1".
                reqTemplateString = reqTemplateString.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(buyerCompany));
                // Dates are written as yyyyMMdd.
                reqTemplateString = reqTemplateString.Replace("@InvoiceDate", Convert.ToDateTime(row["Invoice_Date"]).ToString("yyyyMMdd"));
                reqTemplateString = reqTemplateString.Replace("@CNDate", Convert.ToDateTime(row["CN_Date"]).ToString("yyyyMMdd"));
                reqTemplateString = reqTemplateString.Replace("@InvoiceNumber", stringUtility.HandleSpecialCharacterForRequest(row["Invoice_Number"].ToString()));
                reqTemplateString = reqTemplateString.Replace("@CNNumber", stringUtility.HandleSpecialCharacterForRequest(row["CN_Number"].ToString()));
                reqTemplateString = reqTemplateString.Replace("@CustomerName", stringUtility.HandleSpecialCharacterForRequest(row["Customer_Name"].ToString()));
                reqTemplateString = reqTemplateString.Replace("@BuyerName", stringUtility.HandleSpecialCharacterForRequest(row["Buyer_Name"].ToString()));
                reqTemplateString = reqTemplateString.Replace("@CustomerCreditAmount", total.ToString());
                reqTemplateString = reqTemplateString.Replace("@Narration", stringUtility.HandleSpecialCharacterForRequest(row["Narration"].ToString()));
                reqTemplateString = reqTemplateString.Replace("@VoucherType", stringUtility.HandleSpecialCharacterForRequest(row["Voucher_Type"].ToString()));

                string customerName = row["Customer_Name"].ToString();
                // The ledger is looked up by the row's Customer_Name, which
                // SetCustomerNameFromAliasName may have replaced. A missing ledger throws, and the
                // row fails.
                var salesLedger = GetSalesLedgerByName(customerName);

                if (salesLedger == null)
                {
                    throw new Exception("Invalid Customer Name.");
                }

                // Joins Address1..5 with commas, skipping null parts, and each part is escaped as
                // it is added. TrimEnd drops trailing commas: Address1 "A", Address2 an empty
                // string and the rest null gives "A," and then "A".
                StringBuilder saleAddress = new StringBuilder();
                saleAddress.Append((salesLedger.Address1 != null) ? stringUtility.HandleSpecialCharacterForRequest(salesLedger.Address1) : string.Empty);
                saleAddress.Append((salesLedger.Address2 != null) ? "," + stringUtility.HandleSpecialCharacterForRequest(salesLedger.Address2) : string.Empty);
                saleAddress.Append((salesLedger.Address3 != null) ? "," + stringUtility.HandleSpecialCharacterForRequest(salesLedger.Address3) : string.Empty);
                saleAddress.Append((salesLedger.Address4 != null) ? "," + stringUtility.HandleSpecialCharacterForRequest(salesLedger.Address4) : string.Empty);
                saleAddress.Append((salesLedger.Address5 != null) ? "," + stringUtility.HandleSpecialCharacterForRequest(salesLedger.Address5) : string.Empty);
                string customerAddress = saleAddress.ToString().TrimEnd(',');

                // These three stay at string.Empty and are never reassigned here.
                string customerAdd1 = string.Empty;
                string customerAdd2 = string.Empty;
                string customerAdd3 = string.Empty;
                string customerState = salesLedger.State;
                string customerGSTIN = salesLedger.PartyGSTIN;

                // A blank Place_of_Supply falls back to the ledger's State.
                string placeOfSupply = row["Place_of_Supply"].ToString();
                if (string.IsNullOrWhiteSpace(placeOfSupply))
                {
                    placeOfSupply = customerState;
                }

                // A non-blank Customer_GSTIN from the sheet overrides the ledger's GSTIN.
                string customerGSTINFromExcel = row["Customer_GSTIN"].ToString();
                if (!string.IsNullOrWhiteSpace(customerGSTINFromExcel))
                {
                    customerGSTIN = customerGSTINFromExcel;
                }

                reqTemplateString = reqTemplateString.Replace("@CustomerAddress1", stringUtility.HandleSpecialCharacterForRequest(customerAdd1));
                reqTemplateString = reqTemplateString.Replace("@CustomerAddress2", stringUtility.HandleSpecialCharacterForRequest(customerAdd2));
                reqTemplateString = reqTemplateString.Replace("@CustomerAddress3", stringUtility.HandleSpecialCharacterForRequest(customerAdd3));
                // Inserted without another escape call, because each part was already escaped
                // while the address was built.
                reqTemplateString = reqTemplateString.Replace("@CustomerAddress", customerAddress);
                reqTemplateString = reqTemplateString.Replace("@CustomerState", stringUtility.HandleSpecialCharacterForRequest(customerState));
                reqTemplateString = reqTemplateString.Replace("@CustomerGSTIN", stringUtility.HandleSpecialCharacterForRequest(customerGSTIN));
                reqTemplateString = reqTemplateString.Replace("@PlaceOfSupply", stringUtility.HandleSpecialCharacterForRequest(placeOfSupply));
                reqTemplateString = reqTemplateString.Replace("@NatureofReturn", stringUtility.HandleSpecialCharacterForRequest(row["Nature_of_Return"].ToString()));

                // The company master is looked up by the row's CompanyName, the same value used
                // for @CompanyName.
                var companyMaster = GetCompanyMaster(buyerCompany);

                reqTemplateString = reqTemplateString.Replace("@BuyerAddress1", stringUtility.HandleSpecialCharacterForRequest(row["Buyer_Address1"].ToString()));
                reqTemplateString = reqTemplateString.Replace("@BuyerAddress2", stringUtility.HandleSpecialCharacterForRequest(row["Buyer_Address2"].ToString()));
                reqTemplateString = reqTemplateString.Replace("@BuyerAddress3", stringUtility.HandleSpecialCharacterForRequest(row["Buyer_Address3"].ToString()));
                // @BuyerAddress4 is always emptied and is replaced before @BuyerAddress for the
                // prefix reason above.
                reqTemplateString = reqTemplateString.Replace("@BuyerAddress4", string.Empty);
                reqTemplateString = reqTemplateString.Replace("@BuyerAddress", stringUtility.HandleSpecialCharacterForRequest(companyMaster.Address));
                // A state name containing "Not Applicable" is cleared on the companyMaster object.
                // Both @BuyerState and @CompanyState therefore get the cleared value.
                if (!string.IsNullOrWhiteSpace(companyMaster.StateName) && companyMaster.StateName.Contains("Not Applicable"))
                {
                    companyMaster.StateName = string.Empty;
                }
                reqTemplateString = reqTemplateString.Replace("@BuyerState", stringUtility.HandleSpecialCharacterForRequest(companyMaster.StateName));
                reqTemplateString = reqTemplateString.Replace("@CustomerEmail", stringUtility.HandleSpecialCharacterForRequest(salesLedger.EmailAddress));
                reqTemplateString = reqTemplateString.Replace("@CompanyGSTIN", stringUtility.HandleSpecialCharacterForRequest(companyMaster.GSTRegistrationNumber));
                reqTemplateString = reqTemplateString.Replace("@CompanyState", stringUtility.HandleSpecialCharacterForRequest(companyMaster.StateName));

                // Blank cells and cells that parse to zero are skipped. A non-blank cell that does
                // not parse reaches Convert.ToDecimal below, which throws, and the row fails.
                foreach (string salesItemName in salesLedgerNames)
                {
                    if (!string.IsNullOrWhiteSpace(row[salesItemName].ToString()))
                    {
                        if (decimal.TryParse(row[salesItemName].ToString(), out decimal value))
                        {
                            if (decimal.Zero.Equals(value))
                            {
                                continue;
                            }
                        }
                        // add the string after ledger.
                        int endingIndex = reqTemplateString.LastIndexOf("</LEDGERENTRIES.LIST>") + "</LEDGERENTRIES.LIST>".Length;
                        // Inserts a fresh fragment right after the last closing
                        // LEDGERENTRIES.LIST. Earlier fragments have already had their
                        // placeholders replaced, so the two Replace calls below fill only this new
                        // fragment.
                        reqTemplateString = reqTemplateString.Insert(endingIndex, dynamicReqTemplateString);

                        reqTemplateString = reqTemplateString.Replace("@SalesLedgerName", stringUtility.HandleSpecialCharacterForRequest(salesItemName));

                        decimal saleamount = Convert.ToDecimal(row[salesItemName]);
                        saleamount = decimal.Round(saleamount, 2, MidpointRounding.AwayFromZero);
                        // Amounts are rounded and then negated: 250.456 becomes 250.46 and then
                        // -250.46.
                        saleamount = decimal.MinusOne * saleamount;
                        reqTemplateString = reqTemplateString.Replace("@SaleAmount", saleamount.ToString());
                    }
                }

                return reqTemplateString;
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while getting contra data. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                throw;
            }
        }

        /// <summary>
        /// Adds to the bar's Value, one per processed row in the upload loop. Errors are logged
        /// with the message only and not rethrown.
        /// </summary>
        private void IncrementProgressBarValue(int value)
        {
            try
            {
                progressBar.Value += value;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while incrementing the progress bar value. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Builds the bar's text from the fields set by ShowProgressBar. With IsFullMessage, only
        /// the action name is shown. For "Upload" with a total of 4, a value of 2 shows "Upload: 2
        /// out of 4 records are processed.", and at 4 it adds "Refreshing..". Skipped rows never
        /// advance the bar, so that final text appears only when every row was processed.
        /// </summary>
        private void progressBar_ValueChanged(object sender, ProgressBarValueChangedEventArgs e)
        {
            try
            {
                if (IsFullMessage)
                {
                    e.Text = $"{ActionName}";
                }
                else if (progressBar.Value < TotalRecordsCount)
                {
                    e.Text = $"{ActionName}: {progressBar.Value.ToString()} out of {TotalRecordsCount} records are processed.";
                }
                else
                {
                    e.Text = $"{ActionName}: {progressBar.Value.ToString()} out of {TotalRecordsCount} records are processed. Refreshing..";
                }
                // Marks the event handled after e.Text has been set.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while handling progress bar value changed event. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Finds the Status and Total headers, then for each data row whose Status text is not
        /// "Failed" copies a cell color onto the Status cell. The color comes from the column just
        /// left of Total: roundOffColumnIndex keeps Total's 0-based index, so Total at Columns[7]
        /// gives 7, while totalColumnIndex gets 8. Exceptions are logged and rethrown.
        /// </summary>
        private void ResetStatusColumnBackColor()
        {
            try
            {
                // An empty used range ends the method before any header lookup.
                if (creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }    
                int columnCount = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int rowCount = creditNotesSpreadSheet.ActiveGrid.RowCount;
                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    // There is no break here, so if a header appears twice the later column wins.
                    if ("Status".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        statusColumnIndex = columnIndex + 1;
                    }
                    if ("Total".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        roundOffColumnIndex = columnIndex;
                        totalColumnIndex = columnIndex + 1;
                    }
                }
                // Both -1 tests rely on the fields' previous values, since the loop only assigns
                // on a match.
                if (statusColumnIndex != -1 && roundOffColumnIndex != -1)
                {
                    // Rows run from actualDataStartRow up to rowCount - 2. The exclusive bound is
                    // rowCount - 1.
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount - 1; rowIndex++)
                    {
                        if (!"Failed".Equals(creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].DisplayText))
                        {
                            creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Color = creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, roundOffColumnIndex].CellStyle.Color;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while resetting status column back color. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Sets the "0.00" format on every cell from the Narration column through the Total column,
        /// inclusive, for rows from actualDataStartRow up to rowCount - 1. For example, 3 shows as
        /// 3.00. With Narration in column 5 and Total in column 12, eight columns are formatted,
        /// including Narration itself. Exceptions are logged and rethrown.
        /// </summary>
        private void SetNumberFormat()
        {
            try
            {
                int rowCount = creditNotesSpreadSheet.ActiveGrid.RowCount;
                // The header scan here counts the columns of the whole used range, while the other
                // scans count those of its Rows[1].
                int columnCount = creditNotesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    if ("Narration".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        narrationColumnIndex = columnIndex + 1;
                    }
                    if ("Total".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        totalColumnIndex = columnIndex + 1;
                    }
                }
                if (narrationColumnIndex != -1 && totalColumnIndex != -1)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount; rowIndex++)
                    {
                        for(int columnInd = narrationColumnIndex; columnInd <= totalColumnIndex; columnInd++)
                        {
                            creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, columnInd].NumberFormat = "0.00";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting number format. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }

        }
    }
}
