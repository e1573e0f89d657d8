/*
 * Drives the credit-note spreadsheet on this form from cleanup through upload to result export.
 * Verify and Upload first check that the Tally and PririRa companies match, then validate the
 * sheet into ResultDataTable. Upload then passes each row through Validator, the optional
 * PreProcessorUploader and Upload, which fills an embedded XML template and sends it through
 * uiHelper. Each row's outcome is written back to its Status and StatusComments columns, and the
 * table is exported as a timestamped CSV. Grid helpers locate columns by matching header text in
 * row 1, store the one-based index in shared fields, and then adjust cells from actualDataStartRow
 * down.
 */
using log4net;
using PreProcessorLoader.Interface;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator.Interface;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.XlsIO;
using Utility;
using Utility.ExceptionHelper;
using Utility.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using JaldeTix.Helper.Interface;

namespace JaldeTix.ECommerce
{
    public partial class CreditNotesForm : Form
    {
        #region private fields
        #endregion

        #region private methods
        /// <summary>
        /// Replaces alias names in the Customer_Name column with the real customer names from
        /// CustomerAliasNameMap. The header scan is zero-based, so a match at i = 2 gives column
        /// index 3, which is what Range expects. customerNameColumnIndex is only assigned on a
        /// match, so when no header matches, the check below sees whatever value the field already
        /// holds. The map is loaded lazily only when it is null or empty. The success message is
        /// shown even when no cell changed, for example when the grid has no rows.
        /// </summary>
        private void SetCustomerNameFromAliasName()
        {
            try
            {
                int rows = creditNotesSpreadSheet.ActiveGrid.RowCount;
                if (rows > 0)
                {
                    int totalColumns = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < totalColumns; i++)
                    {
                        // Compares header text exactly, so case and surrounding spaces must match.
                        if ("Customer_Name".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            customerNameColumnIndex = i + 1;
                            break;
                        }
                    }
                    if (customerNameColumnIndex != -1)
                    {
                        if (CustomerAliasNameMap == null || !CustomerAliasNameMap.Any())
                        {
                            PopulateCustomerAliasNameMap();
                        }
                        if (CustomerAliasNameMap != null && CustomerAliasNameMap.Any())
                        {
                            // Data rows run from actualDataStartRow up to RowCount - 1, and the
                            // last grid row is never read.
                            for (int i = actualDataStartRow; i < rows; i++)
                            {
                                string aliasName = creditNotesSpreadSheet.ActiveSheet.Range[i, customerNameColumnIndex].Value;
                                // Cells that are not in the map are left as typed. A mapped name
                                // that is blank is ignored, so an alias is never replaced with an
                                // empty value.
                                if (CustomerAliasNameMap.ContainsKey(aliasName))
                                {
                                    string customerName = CustomerAliasNameMap[aliasName];
                                    if (!string.IsNullOrWhiteSpace(customerName))
                                    {
                                        creditNotesSpreadSheet.ActiveSheet.Range[i, customerNameColumnIndex].Value = customerName;
                                        // Forces the grid to redraw the cell, because the value
                                        // was changed on the sheet model and not through the grid.
                                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(i, customerNameColumnIndex);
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
                _logger.Error($"Exception while setting customer name from alias name. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                // Rethrows after logging, so the caller decides how the failure is reported.
                throw;
            }
        }

        /// <summary>
        /// Fills blank Voucher_Type cells with a default child voucher type. If there is exactly
        /// one child type, that type is used. If there are several, "Credit Note" is used only when
        /// it is one of them: with ["Credit Note", "CN Export"] blanks become "Credit Note", and
        /// with ["CN Local", "CN Export"] nothing changes. A null or empty list leaves the sheet
        /// untouched. Cells that already hold a value are never overwritten.
        /// </summary>
        private void SetDefaultVoucherType()
        {
            try
            {
                if (creditNotesChildVoucherTypes != null && creditNotesChildVoucherTypes.Count() == 1)
                {
                    string childVoucherType = creditNotesChildVoucherTypes[0];
                    int rows = creditNotesSpreadSheet.ActiveGrid.RowCount;
                    if (rows > 0)
                    {
                        int totalColumns = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                        for (int i = 0; i < totalColumns; i++)
                        {
                            if ("Voucher_Type".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                            {
                                creditNoteChildVoucherTypeColumnIndex = i + 1;
                                break;
                            }
                        }
                        // This loop includes row RowCount, unlike the alias loop. It stops at the
                        // first row that is blank in every used column, so rows after a gap are
                        // not filled.
                        for (int i = actualDataStartRow; i < rows + 1; i++)
                        {
                            if (creditNotesSpreadSheet.ActiveSheet.Range[i, 1, i, totalColumns].IsBlank)
                            {
                                break;
                            }
                            // If the header was never found, the -1 guard skips every row, but the
                            // loop still ends at the first blank row.
                            if (creditNoteChildVoucherTypeColumnIndex != -1 && string.IsNullOrWhiteSpace(creditNotesSpreadSheet.ActiveSheet.Range[i, creditNoteChildVoucherTypeColumnIndex].Value))
                            {
                                creditNotesSpreadSheet.ActiveSheet.Range[i, creditNoteChildVoucherTypeColumnIndex].Value = childVoucherType.ToString();
                                creditNotesSpreadSheet.ActiveGrid.InvalidateCell(i, creditNoteChildVoucherTypeColumnIndex);
                            }
                        }
                    }
                }
                else if (creditNotesChildVoucherTypes != null && creditNotesChildVoucherTypes.Count() > 1)
                {
                    // Exact, case-sensitive match. Any other spelling means no default is applied.
                    string defaultValueToSetInVoucherType = creditNotesChildVoucherTypes.FirstOrDefault(s => s.Equals("Credit Note"));
                    if (string.IsNullOrWhiteSpace(defaultValueToSetInVoucherType))
                    {
                        _logger.Info("creditNotesChildVoucherType is null, empty or whitespace. Not able to set Credit Note as Voucher Type.");
                        return;
                    }
                    int rows = creditNotesSpreadSheet.ActiveGrid.RowCount;
                    if (rows > 0)
                    {
                        int totalColumns = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                        for (int i = 0; i < totalColumns; i++)
                        {
                            if ("Voucher_Type".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                            {
                                creditNoteChildVoucherTypeColumnIndex = i + 1;
                                break;
                            }
                        }
                        for (int i = actualDataStartRow; i < rows + 1; i++)
                        {
                            if (creditNotesSpreadSheet.ActiveSheet.Range[i, 1, i, totalColumns].IsBlank)
                            {
                                break;
                            }
                            if (creditNoteChildVoucherTypeColumnIndex != -1 && string.IsNullOrWhiteSpace(creditNotesSpreadSheet.ActiveSheet.Range[i, creditNoteChildVoucherTypeColumnIndex].Value))
                            {
                                creditNotesSpreadSheet.ActiveSheet.Range[i, creditNoteChildVoucherTypeColumnIndex].Value = defaultValueToSetInVoucherType.ToString();
                                creditNotesSpreadSheet.ActiveGrid.InvalidateCell(i, creditNoteChildVoucherTypeColumnIndex);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting default voucher type. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Stores the action name, total and message mode that progressBar_ValueChanged reads to
        /// build its text, then resets the bar to 0 with the total as its maximum. Failures are
        /// only logged, so a progress-bar problem never stops an upload.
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
                _logger.Error($"Exception while showing progress bar. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
            }
        }

        /// <summary>
        /// Verify runs the company check, fills default voucher types, and then validates with a
        /// success pop-up. It uploads nothing. Header problems get their own messages showing the
        /// offending index or name. Any other exception is shown with its full detail text.
        /// </summary>
        private void btnVerify_Click(object sender, EventArgs e)
        {
            try
            {
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", showDetailException: true);
                    return;
                }
                // Defaults are filled before validation, so blank voucher types do not fail the
                // check when a default exists.
                SetDefaultVoucherType();
                PopulateResultDataTableAndValidateData(showSuccessPopUp: true);
            }
            catch (BlankColumnNameException ex)
            {
                _logger.Error($"Blank column exist in input data table. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                ShowErrorMessage($"Sales sheet has blank header. Header Index: {ex.ColumnIndex.ToString()}", showDetailException: true);
            }
            catch (DuplicateColumnException ex)
            {
                _logger.Error($"Duplicate column exist in input data table. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                ShowErrorMessage($"Sales sheet has duplicate header: {ex.ColumnName}", showDetailException: true);
            }
            catch (Exception ex)
            {
                string exceptionMessage = $"Exception while verifying the input sheet. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, showDetailException: false);
            }
        }

        /// <summary>
        /// Saves the current template and then clears it. Errors are logged and swallowed, so the
        /// upload that calls this continues even if the save or clear fails.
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
                _logger.Error($"Exception while saving and clearing template file. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
            }
        }

        /// <summary>
        /// Delegates the comparison to uiHelper using EntityMetadata and rethrows failures. Callers
        /// therefore treat an exception as a failed verify or upload, not as a mismatch.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return uiHelper.IsTallyAndPririRaCompanyMatch(EntityMetadata);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while matching Tally and PririRa Company. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            try
            {
                // Both Verify and Upload refuse to run when the company open in Tally differs from
                // the one selected in PririRa.
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", showDetailException: true);
                    return;
                }
                // Validation runs without a success pop-up here. When it fails it is assumed to
                // have reported the problem itself, so Upload just returns.
                bool hasValidationPassed = PopulateResultDataTableAndValidateData(showSuccessPopUp: false);
                if (!hasValidationPassed)
                {
                    return;
                }
                if (ResultDataTable.Rows.Count == 0)
                {
                    ShowErrorMessage("No data found to upload. Kindly enter valid data.", showDetailException: true);
                    return;
                }
                // The bar maximum is the full row count, but it only advances for rows that are
                // actually uploaded, so skipped rows leave it short of the maximum.
                ShowProgressBar("Upload", ResultDataTable.Rows.Count, isFullMessage: false);
                // The template is saved and cleared before any row is sent. From here on, results
                // live in ResultDataTable and the exported CSV, not on the sheet.
                SaveAndClearTemplateFile();
                string result = Path.Combine(AppDataFolder, "Output");
                // The file name is day, month, four-digit year, an underscore, then 24-hour hours,
                // minutes and seconds, with a .csv extension, under AppDataFolder\Output.
                string fileName = $"{DateTime.Now.ToString("ddMMyyyy_HHmmss")}.csv";
                result = Path.Combine(result, fileName);
                // ts is only incremented for rows that get uploaded, so after a skipped row the
                // next row is logged with the same number.
                int ts = 1;
                foreach (DataRow dataRow in ResultDataTable.Rows)
                {
                    _logger.Info($"*****************START PROCESSING ROW #{ts}***********************");
                    // Each row is validated again before upload. Only rows whose Status is still
                    // "NotStarted" after this call are sent, and all others are skipped.
                    Validator.Validate(dataRow, EntityMetadata);
                    if (!"NotStarted".Equals(dataRow["Status"].ToString()))
                    {
                        _logger.Info($"*****************ROW #{ts} IS ALREADY PROCEED. SKIPPING THE PROCESSING.***********************");
                        continue;
                    }
                    // The pre-processor is optional. When present it can change the row before the
                    // request is built from it.
                    if (PreProcessorUploader != null)
                    {
                        _logger.Info($"Start Preprocessing the row.");
                        PreProcessorUploader.Process(dataRow);
                        _logger.Info($"Successfull preprocessed the row.");
                    }
                    // Upload catches its own exceptions and marks the row Failed, so one bad row
                    // does not stop the rows after it.
                    Upload(dataRow);
                    IncrementProgressBarValue(1);
                    _logger.Info($"*****************END PROCESSING ROW #{ts}***********************");
                    ts++;
                }
                int numberOfSavedInTally = 0;
                int numberOfFailedInTally = 0;
                // Summarises the per-row Status values after all rows have been attempted.
                PopulateUploadStatusDetails(out numberOfSavedInTally, out numberOfFailedInTally);
                Guid guid = Guid.NewGuid();
                uiHelper.Export(result, ResultDataTable);
                if (MessageBox.Show($"Upload Completed!.\nResult CSV is also generated at {result}. Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                {
                    // Opens the CSV with whatever application the system associates with .csv
                    // files.
                    Process.Start(result);
                }
            }
            catch (BlankColumnNameException ex)
            {
                _logger.Error($"Blank column exist in input data table. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                ShowErrorMessage($"Sales sheet has blank header. Header Index: {ex.ColumnIndex.ToString()}", showDetailException: true);
            }
            catch (DuplicateColumnException ex)
            {
                _logger.Error($"Duplicate column exist in input data table. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                ShowErrorMessage($"Sales sheet has duplicate header: {ex.ColumnName}", showDetailException: true);
            }
            catch (Exception ex)
            {
                string exceptionMessage = $"Exception while uploading the file. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, showDetailException: false);
            }
        }

        /// <summary>
        /// Adds a Nature_of_Return drop-down to the template file on disk, not to the grid. The
        /// method opens CsvTemplateFilePath with XlsIO, finds the column, and writes the option
        /// list into a hidden sheet. It then points list validation at that sheet and saves over
        /// the same path. The header row is the row just above actualDataStartRow. The row count
        /// comes from the grid, not from the workbook.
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
                    IWorksheet worksheet = workbook.Worksheets[0];
                    workbook.CalculationOptions.CalculationMode = ExcelCalculationMode.Automatic;
                    int startRow = actualDataStartRow;
                    int rows = creditNotesSpreadSheet.ActiveGrid.RowCount;
                    int natureOfReturnColumnIndex = -1;
                    if (rows > 0)
                    {
                        int totalColumns = worksheet.UsedRange.Columns.Count();
                        // Header matching is case-insensitive through ToUpper. The scan starts at
                        // column 1 and runs while i is below the used column count.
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
                        // The validation covers the Nature_of_Return column from the first data
                        // row down to the grid's row count.
                        IDataValidation customerNameValidation = worksheet.Range[startRow, natureOfReturnColumnIndex, rows, natureOfReturnColumnIndex].DataValidation;
                        List<string> natureOfReturnList = GetNatureOfReturnList();
                        // Creates the hidden list sheet only if it is missing. It is then cleared,
                        // so repeated calls rewrite the list instead of appending to it.
                        if (workbook.Worksheets.Where(w => "Nature_of_Return".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("Nature_of_Return");
                        }
                        IWorksheet worksheetNatureOfReturn = workbook.Worksheets["Nature_of_Return"];
                        worksheetNatureOfReturn.Clear();
                        worksheetNatureOfReturn.Visibility = WorksheetVisibility.Hidden;
                        if (natureOfReturnList.Count > 0)
                        {
                            IRange range = worksheetNatureOfReturn.Range;
                            int k = 0;
                            foreach (string item in natureOfReturnList)
                            {
                                // Pre-increment writes the options to rows 1 to n of column A, the
                                // one-based start XlsIO expects.
                                range[++k, 1].Value = item;
                            }
                            // User-type validation takes its allowed values from DataRange, the
                            // used range of the hidden sheet. With the error box off, values
                            // outside the list are still accepted and the list acts only as a
                            // suggestion.
                            customerNameValidation.AllowType = ExcelDataType.User;
                            customerNameValidation.DataRange = worksheetNatureOfReturn.UsedRange;
                            customerNameValidation.IsPromptBoxVisible = true;
                            customerNameValidation.ShowPromptBox = true;
                            customerNameValidation.ShowErrorBox = false;
                        }
                    }
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting nature of return dropdown values. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Returns a new list of the seven credit-note return reasons on every call. It is sorted,
        /// but the two-digit prefixes already put them in order from 01 to 07.
        /// </summary>
        private List<string> GetNatureOfReturnList()
        {
            try
            {
                return new List<string> {
                     "01-Sales Return",
                     "02-Post Sale Discount",
                     "03-Deficiency in Services",
                     "04-Correction in Invoice",
                     "05-Change in POS",
                     "06-Finalization of Provisional assessment",
                     "07-Others",
                }.OrderBy(s => s).ToList();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting nature of return list. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Uploads one row. TransactionType must equal CREDITNOTE, compared case-insensitively
        /// through ToUpper, and any other non-blank value throws. The XML from
        /// GetCreditNotesRequest is sent through uiHelper together with the row, so the send can
        /// record its outcome there. Every exception is caught and written into StatusComments,
        /// with Status set to "Failed", and is not rethrown. This lets the caller move on to the
        /// next row.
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
                string request = string.Empty;
                if (transactionType.ToUpper() == "CREDITNOTE")
                {
                    request = GetCreditNotesRequest(row);
                }
                else
                {
                    throw new Exception("Invalid Transaction Type.");
                }
                // A blank request is silently not sent, and the row status is left as it was.
                if (!string.IsNullOrWhiteSpace(request))
                {
                    uiHelper.SendRequest(row, request);
                }
            }
            catch (Exception ex)
            {
                string exceptionMessage = $"Exception while uploading the data into tally. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                row["StatusComments"] = exceptionMessage;
                row["Status"] = "Failed";
                _logger.Error(exceptionMessage);
            }
        }

        /// <summary>
        /// Builds the Tally XML for one credit note. It fills the placeholders in the CN.xml
        /// template, then appends a copy of the DynamicCN.xml fragment for each non-zero ledger
        /// amount column. Both templates are embedded resources, addressed by their
        /// namespace-qualified names. Any exception is logged and rethrown, so Upload marks the row
        /// Failed.
        /// </summary>
        private string GetCreditNotesRequest(DataRow row)
        {
            try
            {
                var assembly = Assembly.GetExecutingAssembly();
                StreamReader streamReaderCNXml = new StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.CN.xml"));
                StreamReader streamReaderDynamicCNXml = new StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicCN.xml"));
                string CNXmlRequest = string.Empty;
                string dynamicCNXmlRequest = string.Empty;
                using (streamReaderCNXml)
                {
                    CNXmlRequest = streamReaderCNXml.ReadToEnd();
                }
                // Without an invoice number there is nothing to allocate against. The text from
                // the first opening BILLALLOCATIONS.LIST tag through the first closing tag is
                // therefore replaced by a newline. If either tag is missing, the template is kept
                // whole.
                if (string.IsNullOrWhiteSpace(row["Invoice_Number"].ToString()))
                {
                    int startIndex = CNXmlRequest.IndexOf("<BILLALLOCATIONS.LIST>");
                    int endIndex = CNXmlRequest.IndexOf("</BILLALLOCATIONS.LIST>");
                    if (startIndex != -1 && endIndex != -1)
                    {
                        string newRequestPart1 = CNXmlRequest.Substring(0, startIndex);
                        string newRequestPart2 = CNXmlRequest.Substring(endIndex + "</BILLALLOCATIONS.LIST>".Length);
                        CNXmlRequest = newRequestPart1 + Environment.NewLine + newRequestPart2;
                    }
                }
                using (streamReaderDynamicCNXml)
                {
                    dynamicCNXmlRequest = streamReaderDynamicCNXml.ReadToEnd();
                }


                List<string> listOfSaleLedgerNameWithAmount = new List<string>();
                // Ledger amount columns are the ones immediately right of Narration. Their count
                // is the number of Sales, Expenses / Income and Duties and Taxes input ledgers,
                // plus one round-off column. For example, Narration at ordinal 10 with 2, 1 and 2
                // ledgers gives columns 11 to 16, and each column name is used as the ledger name.
                int columnIndex = row.Table.Columns["Narration"].Ordinal;
                int numberOfSalesInputLedgers = PreProcessorLoader.GetInputLedgers()["Sales"].Count();
                int numberOfExpensesIncomesInputLedgers = PreProcessorLoader.GetInputLedgers()["Expenses / Income"].Count();
                int numberOfDutiesAndTaxesInputLedgers = PreProcessorLoader.GetInputLedgers()["Duties and Taxes"].Count();
                //extra 1 means RoundOff
                for (int i = columnIndex + 1; i <= columnIndex + numberOfSalesInputLedgers + numberOfExpensesIncomesInputLedgers + numberOfDutiesAndTaxesInputLedgers + 1; i++)
                {
                    listOfSaleLedgerNameWithAmount.Add(row.Table.Columns[i].ColumnName);
                }
                decimal totalAmountInDecimal = Convert.ToDecimal(row["Total"]);
                // Rounds half away from zero, so 100.125 becomes 100.13 and -100.125 becomes
                // -100.13.
                totalAmountInDecimal = decimal.Round(totalAmountInDecimal, 2, MidpointRounding.AwayFromZero);
                string companyName = row["CompanyName"].ToString();
                CNXmlRequest = CNXmlRequest.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(companyName));
                // Dates go into the XML as yyyyMMdd. A cell that cannot convert to a DateTime
                // throws and fails the row.
                CNXmlRequest = CNXmlRequest.Replace("@InvoiceDate", Convert.ToDateTime(row["Invoice_Date"]).ToString("yyyyMMdd"));
                CNXmlRequest = CNXmlRequest.Replace("@CNDate", Convert.ToDateTime(row["CN_Date"]).ToString("yyyyMMdd"));
                CNXmlRequest = CNXmlRequest.Replace("@InvoiceNumber", stringUtility.HandleSpecialCharacterForRequest(row["Invoice_Number"].ToString()));
                CNXmlRequest = CNXmlRequest.Replace("@CNNumber", stringUtility.HandleSpecialCharacterForRequest(row["CN_Number"].ToString()));
                CNXmlRequest = CNXmlRequest.Replace("@CustomerName", stringUtility.HandleSpecialCharacterForRequest(row["Customer_Name"].ToString()));
                CNXmlRequest = CNXmlRequest.Replace("@BuyerName", stringUtility.HandleSpecialCharacterForRequest(row["Buyer_Name"].ToString()));
                CNXmlRequest = CNXmlRequest.Replace("@CustomerCreditAmount", totalAmountInDecimal.ToString());
                CNXmlRequest = CNXmlRequest.Replace("@Narration", stringUtility.HandleSpecialCharacterForRequest(row["Narration"].ToString()));
                CNXmlRequest = CNXmlRequest.Replace("@VoucherType", stringUtility.HandleSpecialCharacterForRequest(row["Voucher_Type"].ToString()));
                string ledgerName = row["Customer_Name"].ToString();
                BusinessEntity.Ledger ledger = GetSalesLedgerByName(ledgerName);
                // The customer must exist as a ledger, because its address, state, GSTIN and email
                // fill the request.
                if (ledger is null)
                {
                    throw new Exception("Invalid Customer Name.");
                }
                StringBuilder customerAddressBuilder = new StringBuilder();
                customerAddressBuilder.Append(ledger.Address1 != null ? stringUtility.HandleSpecialCharacterForRequest(ledger.Address1) : string.Empty);
                customerAddressBuilder.Append(ledger.Address2 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(ledger.Address2) : string.Empty);
                customerAddressBuilder.Append(ledger.Address3 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(ledger.Address3) : string.Empty);
                customerAddressBuilder.Append(ledger.Address4 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(ledger.Address4) : string.Empty);
                customerAddressBuilder.Append(ledger.Address5 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(ledger.Address5) : string.Empty);
                // Address lines are escaped, then joined with commas. TrimEnd only removes
                // trailing commas, so a null Address1 with a non-null Address2 leaves a leading
                // comma.
                string customerAddress = customerAddressBuilder.ToString().TrimEnd(',');
                string customerAddress1 = string.Empty;
                string customerAddress2 = string.Empty;
                string customerAddress3 = string.Empty;
                string customerState = ledger.State;
                string customerGSTIN = ledger.PartyGSTIN;
                string placeOfSupply = row["Place_of_Supply"].ToString();
                // The row's place of supply wins when it is filled in, and otherwise the ledger's
                // state is used.
                if (string.IsNullOrWhiteSpace(placeOfSupply))
                {
                    placeOfSupply = customerState;
                }
                string customerGST = row["Customer_GSTIN"].ToString();
                // Likewise a GSTIN typed in the row overrides the ledger's registered GSTIN.
                if (!string.IsNullOrWhiteSpace(customerGST))
                {
                    customerGSTIN = customerGST;
                }
                // The numbered placeholders must be replaced before @CustomerAddress, because that
                // name is a prefix of them and would otherwise corrupt them. The numbered lines
                // are always empty here. The full address was already escaped part by part, so it
                // is not escaped again.
                CNXmlRequest = CNXmlRequest.Replace("@CustomerAddress1", stringUtility.HandleSpecialCharacterForRequest(customerAddress1));
                CNXmlRequest = CNXmlRequest.Replace("@CustomerAddress2", stringUtility.HandleSpecialCharacterForRequest(customerAddress2));
                CNXmlRequest = CNXmlRequest.Replace("@CustomerAddress3", stringUtility.HandleSpecialCharacterForRequest(customerAddress3));
                CNXmlRequest = CNXmlRequest.Replace("@CustomerAddress", customerAddress);
                CNXmlRequest = CNXmlRequest.Replace("@CustomerState", stringUtility.HandleSpecialCharacterForRequest(customerState));
                CNXmlRequest = CNXmlRequest.Replace("@CustomerGSTIN", stringUtility.HandleSpecialCharacterForRequest(customerGSTIN));
                CNXmlRequest = CNXmlRequest.Replace("@PlaceOfSupply", stringUtility.HandleSpecialCharacterForRequest(placeOfSupply));
                CNXmlRequest = CNXmlRequest.Replace("@NatureofReturn", stringUtility.HandleSpecialCharacterForRequest(row["Nature_of_Return"].ToString()));
                BusinessEntity.CompanyMaster companyMaster = GetCompanyMaster(companyName);

                // The same prefix rule applies here: @BuyerAddress1 to @BuyerAddress4 are replaced
                // before @BuyerAddress, which takes the company master address.
                CNXmlRequest = CNXmlRequest.Replace("@BuyerAddress1", stringUtility.HandleSpecialCharacterForRequest(row["Buyer_Address1"].ToString()));
                CNXmlRequest = CNXmlRequest.Replace("@BuyerAddress2", stringUtility.HandleSpecialCharacterForRequest(row["Buyer_Address2"].ToString()));
                CNXmlRequest = CNXmlRequest.Replace("@BuyerAddress3", stringUtility.HandleSpecialCharacterForRequest(row["Buyer_Address3"].ToString()));
                CNXmlRequest = CNXmlRequest.Replace("@BuyerAddress4", string.Empty);
                CNXmlRequest = CNXmlRequest.Replace("@BuyerAddress", stringUtility.HandleSpecialCharacterForRequest(companyMaster.Address));
                // A state name containing "Not Applicable" is blanked on the company master object
                // before it fills both @BuyerState and @CompanyState.
                if (!string.IsNullOrWhiteSpace(companyMaster.StateName) && companyMaster.StateName.Contains("Not Applicable"))
                {
                    companyMaster.StateName = string.Empty;
                }
                CNXmlRequest = CNXmlRequest.Replace("@BuyerState", stringUtility.HandleSpecialCharacterForRequest(companyMaster.StateName));
                CNXmlRequest = CNXmlRequest.Replace("@CustomerEmail", stringUtility.HandleSpecialCharacterForRequest(ledger.EmailAddress));
                CNXmlRequest = CNXmlRequest.Replace("@CompanyGSTIN", stringUtility.HandleSpecialCharacterForRequest(companyMaster.GSTRegistrationNumber));
                CNXmlRequest = CNXmlRequest.Replace("@CompanyState", stringUtility.HandleSpecialCharacterForRequest(companyMaster.StateName));

                foreach (string item in listOfSaleLedgerNameWithAmount)
                {
                    // Blank cells and cells that parse as zero add no ledger entry. A non-blank
                    // value that does not parse still reaches Convert.ToDecimal and throws,
                    // failing the whole row.
                    if (!string.IsNullOrWhiteSpace(row[item].ToString()))
                    {
                        if (decimal.TryParse(row[item].ToString(), out decimal result))
                        {
                            decimal testValue = 0.0M;
                            if (testValue.Equals(result))
                            {
                                continue;
                            }
                        }
                        // Each new fragment is inserted right after the last closing
                        // LEDGERENTRIES.LIST tag, so entries follow column order. Earlier
                        // fragments already had their placeholders replaced, so the Replace calls
                        // below only affect the new copy.
                        int endIndex = CNXmlRequest.LastIndexOf("</LEDGERENTRIES.LIST>") + "</LEDGERENTRIES.LIST>".Length;
                        CNXmlRequest = CNXmlRequest.Insert(endIndex, dynamicCNXmlRequest);
                        CNXmlRequest = CNXmlRequest.Replace("@SalesLedgerName", stringUtility.HandleSpecialCharacterForRequest(item));
                        decimal saleAmount = Convert.ToDecimal(row[item]);
                        saleAmount = decimal.Round(saleAmount, 2, MidpointRounding.AwayFromZero);
                        // Amounts are rounded and then negated, so 250.455 in the sheet is sent as
                        // -250.46.
                        saleAmount = (-1M) * saleAmount;
                        CNXmlRequest = CNXmlRequest.Replace("@SaleAmount", saleAmount.ToString());
                    }
                }
                return CNXmlRequest;
            }
            catch (Exception ex)
            {
                string exceptionMessage = $"Exception while getting contra data. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(exceptionMessage);
                throw;
            }
        }

        #region Common methods
        /// <summary>
        /// Adds to the bar value, which raises progressBar_ValueChanged so the text updates.
        /// Failures are logged with only the exception message.
        /// </summary>
        private void IncrementProgressBarValue(int value)
        {
            try
            {
                progressBar.Value += value;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while incrementing the progress bar value. Exception: {ex.Message}");
            }
        }

        /// <summary>
        /// Builds the bar text from the state stored by ShowProgressBar. With 3 of 10 uploaded it
        /// reads "Upload: 3 out of 10 records are processed." Once the value reaches the total,
        /// "Refreshing.." is appended. In full-message mode only the action name is shown.
        /// </summary>
        private void progressBar_ValueChanged(object sender, ProgressBarValueChangedEventArgs e)
        {
            try
            {
                if (!IsFullMessage)
                {
                    if (progressBar.Value < TotalRecordsCount)
                    {
                        e.Text = string.Format("{0}: {1} out of {2} records are processed.", ActionName, progressBar.Value.ToString(), TotalRecordsCount);
                    }
                    else
                    {
                        e.Text = string.Format("{0}: {1} out of {2} records are processed. Refreshing..", ActionName, progressBar.Value.ToString(), TotalRecordsCount);
                    }
                }
                else
                {
                    e.Text = ActionName;
                }
                // Marks the event handled so the text set here is the one the bar displays.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while handling progress bar value changed event. Exception: {ex.Message}");
            }
        }

        /// <summary>
        /// Resets the background of every Status cell that is not "Failed" to match the cell just
        /// left of Total. Only failed rows keep a highlighted status color. The header scan does
        /// not break, so if a header repeats, the last match sets the index.
        /// </summary>
        private void ResetStatusColumnBackColor()
        {
            try
            {
                if (creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                int totalColumns = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                int rows = creditNotesSpreadSheet.ActiveGrid.RowCount;
                for (int i = 0; i < totalColumns; i++)
                {
                    if ("Status".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        statusColumnIndex = i + 1;
                    }
                    if ("Total".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        // i is zero-based, so as a one-based index it points at the column
                        // immediately left of Total, which is the round-off column in the ledger
                        // layout used by GetCreditNotesRequest.
                        roundOffColumnIndex = i;
                        totalColumnIndex = i + 1;
                    }
                }
                if (statusColumnIndex != -1 && roundOffColumnIndex != -1)
                {
                    // Rows run from actualDataStartRow to RowCount - 2, so the last two grid rows
                    // keep their colors.
                    for (int i = actualDataStartRow; i < rows - 1; i++)
                    {
                        if (!"Failed".Equals(creditNotesSpreadSheet.ActiveSheet.Range[i, statusColumnIndex].DisplayText))
                        {
                            creditNotesSpreadSheet.ActiveSheet.Range[i, statusColumnIndex].CellStyle.Color = creditNotesSpreadSheet.ActiveSheet.Range[i, roundOffColumnIndex].CellStyle.Color;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while resetting status column back color. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Applies a two-decimal "0.00" format to every column from Narration through Total, both
        /// included, for the data rows. For example, Narration at column 8 and Total at column 14
        /// format columns 8 to 14. If either header is missing, nothing is formatted.
        /// </summary>
        private void SetNumberFormat()
        {
            try
            {
                int rows = creditNotesSpreadSheet.ActiveGrid.RowCount;
                int totalColumns = creditNotesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int i = 0; i < totalColumns; i++)
                {
                    if ("Narration".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        narrationColumnIndex = i + 1;
                    }
                    if ("Total".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        totalColumnIndex = i + 1;
                    }
                }
                if (narrationColumnIndex != -1 && totalColumnIndex != -1)
                {
                    // Uses the same exclusive RowCount bound as the alias loop, so the final grid
                    // row is not formatted.
                    for (int i = actualDataStartRow; i < rows; i++)
                    {
                        for (int j = narrationColumnIndex; j <= totalColumnIndex; j++)
                        {
                            creditNotesSpreadSheet.ActiveSheet.Range[i, j].NumberFormat = "0.00";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting number format. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
        #endregion
        #endregion
    }
}
