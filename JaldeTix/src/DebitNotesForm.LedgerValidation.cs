/*
 * Checks spreadsheet ledger names against the known ledger lists, marks unknown names with cell
 * comments, and drives the row-by-row debit-note upload. Ledger checks compare upper-cased names
 * from the input ledger groups with the names held in ledgersMap. They then annotate supplier
 * cells or header cells and record the offending names in the form's invalid-ledger lists. The
 * upload handler first confirms the company match and populates ResultDataTable, then runs
 * validation, optional preprocessing and Upload on each row whose Status is NotStarted, and
 * finally writes the table to a timestamped CSV. The helpers share the form's spreadsheet,
 * ledgersMap, progress-bar properties and supplierNameColumnIndex, which
 * HighlightMissingSupplierNames sets and ValidationInputLedgers reads.
 */
using BusinessEntity;
using BusinessLayer;
using Intuit.Ipp.OAuth2PlatformClient;
using log4net;
using Newtonsoft.Json;
using PreProcessorLoader.Interface;
using PreProcessorLoader;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator.Interface;
using PreProcessorUploader.Validator;
using PreProcessorUploader;
using QuickBooksBusinessLayer;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Tabula;
using Utility;
using Utility.ExceptionHelper;
using Syncfusion.XlsIO;
using ExcelDataUtility;
using TorbeZaWebClient;
using ZohoResponseEntity;
using DeviceManagerUtility;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
namespace JaldeTix
{
    public partial class DebitNotesForm : Form
	{
        /// <summary>
        /// Returns false when any supplier cell or ledger header column names a ledger absent from
        /// the known lists. Each such cell gets a comment and its name is appended to the matching
        /// invalid list; this method adds to those lists but never clears them. Exceptions are
        /// logged and rethrown.
        /// </summary>
        private bool ValidationInputLedgers()
        {
            try
            {
                // First throws InvalidOperationException if a group key is absent, and the indexer
                // on the Rounding Off line throws KeyNotFoundException, so all five groups must be
                // present before validation can run.
                Dictionary<string, List<string>> inputLedgers = PreProcessorLoader.GetInputLedgers();
                var inputPurchaseLedgers = inputLedgers.First(l => "Purchase".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                var inputPurchasePartyNameLedgers = inputLedgers.First(l => "PurchasePartyNameLedgers".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                var inputTaxLedgers = inputLedgers.First(l => "Duties and Taxes".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                var inputExpenseLedgers = inputLedgers.First(l => "Expenses / Income".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                var inputRoundingOffLedgers = inputLedgers["Rounding Off"].Select(l => l.ToUpper()).ToList();
                var taxLedgers = ledgersMap["TaxLedger"].Select(l => l.Name.ToUpper()).ToList();
                var purchaseLedgers = ledgersMap["PurchaseAndExpenseLedger"].Select(l => l.Name.ToUpper()).ToList();
                var expenseLedgers = ledgersMap["ExpenseLedgers"].Select(l => l.Name.ToUpper()).ToList();
                var purchasePartyNameLedgers = ledgersMap["PurchasePartyNameLedgers"].Select(l => l.Name.ToUpper()).ToList();
                // Widens the purchase reference list to tax, purchase and expense names, so a
                // purchase column counts as known if it matches any of the three; for example, a
                // name found only among tax ledgers still passes the purchase check.
                purchaseLedgers = taxLedgers.Union(purchaseLedgers).Union(expenseLedgers).ToList();
                var roundingOffLedgers = ledgersMap["PurchaseRoundingOffLedgers"].Select(l => l.Name.ToUpper()).ToList();

                // Except yields the distinct input names not in the reference list; since both
                // sides are upper-cased, case is ignored, so input "Freight" against known
                // "FREIGHT" is not missing.
                var purchaseMissingLedgerNames = inputPurchaseLedgers.Except(purchaseLedgers).ToList();
                var purchasePartyMissingLedgerNames = inputPurchasePartyNameLedgers.Except(purchasePartyNameLedgers).ToList();
                var taxMissingLedgerNames = inputTaxLedgers.Except(taxLedgers).ToList();
                var expenseMissingLedgerNames = inputExpenseLedgers.Except(expenseLedgers).ToList();
                var roundingOffMissingLedgerNames = inputRoundingOffLedgers.Except(roundingOffLedgers).ToList();

                bool isValidationSucceded = true;
                // totalColumns is the width of the first used row, and both loops below treat it
                // as the header span.
                int totalRows = debitNotesSpreadSheet.ActiveGrid.RowCount;
                int totalColumns = debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                //Supplier Name
                for (int i = actualDataStartRow; i <= totalRows; i++)
                {
                    // Range indexes are 1-based; scanning stops at the first row blank across all
                    // header columns, so rows after such a gap are not checked.
                    if (debitNotesSpreadSheet.ActiveSheet.Range[i, 1, i, totalColumns].IsBlank)
                        break;
                    string purchasePartyName = debitNotesSpreadSheet.ActiveSheet.Range[i, supplierNameColumnIndex].DisplayText;
                    // Blank supplier names are never flagged; a name is flagged only when its
                    // upper-cased form is in the missing set.
                    if (!string.IsNullOrWhiteSpace(purchasePartyName) && purchasePartyMissingLedgerNames.Contains(purchasePartyName.ToUpper()))
                    {
                        invalidInputPurchasePartyNameLedgers.Add(purchasePartyName);
                        debitNotesSpreadSheet.ActiveSheet.Range[i, supplierNameColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                        // InvalidateCell makes the grid repaint the cell so the new comment
                        // becomes visible.
                        debitNotesSpreadSheet.ActiveGrid.InvalidateCell(i, supplierNameColumnIndex);
                        isValidationSucceded = false;
                    }
                }
                //Ledgers
                for (int i = 0; i < totalColumns; i++)
                {
                    // Columns is 0-based here while Range is 1-based, so header i is sheet column
                    // i + 1; the upper-cased header text serves both as the missing-set key and as
                    // the ResultDataTable column name.
                    string comVal = debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText.ToUpper();
                    //Purchase Ledgers
                    if (purchaseMissingLedgerNames.Contains(comVal))
                    {
                        // A missing ledger is reported only if it is actually used: the column is
                        // flagged when some row holds a non-blank value that is not a parseable
                        // zero. For values "", "0" and "0.00" the loop runs to the end and nothing
                        // is flagged, while "12.50" or non-numeric text such as "n/a" sets
                        // isMissing.
                        bool isMissing = false;
                        foreach (DataRow row in ResultDataTable.Rows)
                        {
                            if (row[comVal] != null && !string.IsNullOrWhiteSpace(row[comVal].ToString()))
                            {
                                decimal amount;
                                if (decimal.TryParse(row[comVal].ToString(), out amount))
                                {
                                    // Decimal equality ignores scale, so 0, 0.00 and -0 all count
                                    // as zero and are skipped.
                                    if (decimal.Zero.Equals(amount))
                                        continue;
                                }
                                isMissing = true;
                                break;
                            }
                        }
                        if (isMissing)
                        {
                            invalidInputPurchaseLedgers.Add(comVal);
                            debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].AddComment().Text = "Ledger does not exists in tally.";
                            debitNotesSpreadSheet.ActiveGrid.InvalidateCell(1, i);
                            isValidationSucceded = false;
                        }
                    }
                    //ExpenseLedgers
                    if (expenseMissingLedgerNames.Contains(comVal))
                    {
                        // Expense columns follow the same usage rule; a header that appears in
                        // several missing sets is checked by each block it matches.
                        bool isMissing = false;
                        foreach (DataRow row in ResultDataTable.Rows)
                        {
                            if (row[comVal] != null && !string.IsNullOrWhiteSpace(row[comVal].ToString()))
                            {
                                decimal amount;
                                if (decimal.TryParse(row[comVal].ToString(), out amount))
                                {
                                    if (decimal.Zero.Equals(amount))
                                        continue;
                                }
                                isMissing = true;
                                break;
                            }
                        }
                        if (isMissing)
                        {
                            invalidInputExpenseLedgers.Add(comVal);
                            debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].AddComment().Text = "Ledger does not exists in tally.";
                            debitNotesSpreadSheet.ActiveGrid.InvalidateCell(1, i);
                            isValidationSucceded = false;
                        }
                    }
                    //Tax Ledgers
                    if (taxMissingLedgerNames.Contains(comVal))
                    {
                        // Tax columns use the narrower taxLedgers set, so a name in the tax input
                        // group that is missing from the tax ledgers is reported here even though
                        // the union above lets it pass the purchase check.
                        bool isMissing = false;
                        foreach (DataRow row in ResultDataTable.Rows)
                        {
                            if (row[comVal] != null && !string.IsNullOrWhiteSpace(row[comVal].ToString()))
                            {
                                decimal amount;
                                if (decimal.TryParse(row[comVal].ToString(), out amount))
                                {
                                    if (decimal.Zero.Equals(amount))
                                        continue;
                                }
                                isMissing = true;
                                break;
                            }
                        }
                        if (isMissing)
                        {
                            invalidInputTaxLedgers.Add(comVal);
                            debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].AddComment().Text = "Ledger does not exists in tally.";
                            debitNotesSpreadSheet.ActiveGrid.InvalidateCell(1, i);
                            isValidationSucceded = false;
                        }
                    }
                    //Rounding Off Ledgers
                    if (roundingOffMissingLedgerNames.Contains(comVal.ToUpper()))
                    {
                        // Rounding-off columns use the same rule, where blank or zero values in
                        // every row mean the column is not reported.
                        bool isMissing = false;
                        foreach (DataRow row in ResultDataTable.Rows)
                        {
                            if (row[comVal] != null && !string.IsNullOrWhiteSpace(row[comVal].ToString()))
                            {
                                decimal amount;
                                if (decimal.TryParse(row[comVal].ToString(), out amount))
                                {
                                    if (decimal.Zero.Equals(amount))
                                        continue;
                                }
                                isMissing = true;
                                break;
                            }
                        }
                        if (isMissing)
                        {
                            invalidInputRoundingOffLedgers.Add(comVal);
                            debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].AddComment().Text = "Ledger does not exists in tally.";
                            debitNotesSpreadSheet.ActiveGrid.InvalidateCell(1, i);
                            isValidationSucceded = false;
                        }
                    }
                }
                // True only if no block above cleared the flag.
                return isValidationSucceded;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while validating input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Reads rounding-off ledger names from the CSV template rather than from the grid. Each
        /// header cell in row 1 equal to "Rounding Off", in any case, contributes the row-2 value
        /// below it, and the result replaces the "Rounding Off" entry of inputLedgers. When the
        /// grid has no rows, the entry becomes an empty list.
        /// </summary>
        private void SetInputRoundingOffLedgers()
        {
            try
            {
                List<string> roundingOffLedgers = new List<string>();
                // The using block disposes the ExcelEngine once the list has been stored.
                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;
                    application.DefaultVersion = ExcelVersion.Excel2013;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    IWorksheet inputWorksheet = application.Workbooks[0].Worksheets[0];
                    if (debitNotesSpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int totalColumns = inputWorksheet.UsedRange.Columns.Count();
                        for (int colIndex = 1; colIndex <= totalColumns; colIndex++)
                        {
                            // Both sides are upper-cased, so "ROUNDING OFF" and "rounding off"
                            // headers also match; with two such columns, both row-2 values are
                            // collected.
                            if ("Rounding Off".ToUpper().Equals(inputWorksheet.Range[1, colIndex].Value.ToUpper()))
                            {
                                roundingOffLedgers.Add(inputWorksheet.Range[2, colIndex].Value);
                            }

                        }

                    }
                    inputLedgers["Rounding Off"] = roundingOffLedgers;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting input rounding off ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Finds the column whose header is exactly "Supplier_Name". For each non-blank data row,
        /// it comments supplier cells whose names are not among the PurchasePartyNameLedgers names
        /// and removes an existing comment from cells whose names are found.
        /// </summary>
        private void HighlightMissingSupplierNames()
        {
            try
            {
                if (debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                    return;

                int totalColumns = debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int colIndex = 0; colIndex < totalColumns; colIndex++)
                {
                    // The match is case-sensitive, and if several headers match, the last one
                    // wins; adding 1 converts the 0-based Columns index into the 1-based Range
                    // column.
                    if ("Supplier_Name".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[colIndex].DisplayText))
                    {
                        supplierNameColumnIndex = colIndex + 1;
                    }
                }
                // -1 means no supplier column has been identified, and then nothing is
                // highlighted.
                if (supplierNameColumnIndex != -1)
                {
                    // Unlike the validation loop, blank rows are skipped here instead of ending
                    // the scan, and the loop stops before RowCount.
                    for (int currRow = actualDataStartRow; currRow < debitNotesSpreadSheet.ActiveGrid.RowCount; currRow++)
                    {
                        if (!debitNotesSpreadSheet.ActiveSheet.Range[currRow, 1, currRow, totalColumns].IsBlank)
                        {
                            string partyName = debitNotesSpreadSheet.ActiveSheet.Range[currRow, supplierNameColumnIndex].Value;
                            // Rows are left untouched when ledgersMap has no
                            // PurchasePartyNameLedgers entry.
                            if (ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                            {
                                List<Ledger> purchasePartyNameLedgerList = ledgersMap["PurchasePartyNameLedgers"];
                                bool isLedgerExist = false;
                                foreach (Ledger purchasePartyNameLedger in purchasePartyNameLedgerList)
                                {
                                    // A blank party name counts as existing only from inside this
                                    // loop, so with an empty ledger list even a blank name is
                                    // flagged. Names compare case-insensitively, and null ledgers
                                    // or blank ledger names never match.
                                    if (string.IsNullOrWhiteSpace(partyName) || (purchasePartyNameLedger != null &&
                                            !string.IsNullOrWhiteSpace(purchasePartyNameLedger.Name) &&
                                            partyName.ToUpper().Equals(purchasePartyNameLedger.Name.ToUpper())))
                                    {
                                        isLedgerExist = true;
                                        break;
                                    }
                                }
                                if (!isLedgerExist)
                                {
                                    debitNotesSpreadSheet.ActiveSheet.Range[currRow, supplierNameColumnIndex].AddComment().Text = "Ledger does not exists in tally.";
                                    debitNotesSpreadSheet.ActiveGrid.InvalidateCell(currRow, supplierNameColumnIndex);
                                }
                                else
                                {
                                    // Clears a comment left by an earlier run once the name
                                    // resolves, then repaints the cell.
                                    if (debitNotesSpreadSheet.ActiveSheet.Range[currRow, supplierNameColumnIndex].Comment != null)
                                    {
                                        debitNotesSpreadSheet.ActiveSheet.Range[currRow, supplierNameColumnIndex].Comment.Remove();
                                        debitNotesSpreadSheet.ActiveGrid.InvalidateCell(currRow, supplierNameColumnIndex);
                                    }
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
        /// Stores the action name, total and message flag in the form's properties and resets the
        /// bar to 0 with Maximum equal to the total. Failures are logged but not rethrown, so a
        /// progress-bar error does not stop the caller.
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
        /// SaveTemplateFile runs first; if it throws, ClearTemplateFile is not reached and the
        /// exception is only logged.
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
        /// Delegates the company comparison to uiHelper using EntityMetadata; errors are logged and
        /// rethrown to the caller.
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
        /// Steps run in a fixed order: company match, table population and validation, empty-table
        /// check, progress setup, optional template save-and-clear, per-row processing, then CSV
        /// export. Each early return leaves every row unprocessed.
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
                if (!PopulateResultDataTableAndValidateData(false))
                    return;

                if (ResultDataTable.Rows.Count == 0)
                {
                    ShowErrorMessage("No data found to upload. Kindly enter valid data.", true);
                    return;
                }
                ShowProgressBar("Upload", ResultDataTable.Rows.Count);
                // The template is saved and cleared only when DebitNotesEntities is null or empty.
                if (DebitNotesEntities == null || !DebitNotesEntities.Any())
                {
                    SaveAndClearTemplateFile();
                }
                string outputFilePath = System.IO.Path.Combine(AppDataFolder, "Output");
                // The name is the current local time as two-digit day, month, four-digit year, an
                // underscore and 24-hour time, plus ".csv", placed under AppDataFolder\Output.
                string outputFileName = System.DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                outputFilePath = System.IO.Path.Combine(outputFilePath, outputFileName);
                int rowIndex = 1;
                foreach (DataRow row in ResultDataTable.Rows)
                {
                    _logger.Info(String.Format("*****************START PROCESSING ROW #{0}***********************", rowIndex));
                    // Validate runs on every row before the Status check, so rows that are later
                    // skipped are still validated.
                    Validator.Validate(row, EntityMetadata);
                    // Only rows whose Status is exactly "NotStarted" are processed. rowIndex
                    // advances only after a processed row, so a skipped row logs the same number
                    // as the row after it; for example, rows processed, skipped, processed log 1,
                    // 2, 2.
                    if (!("NotStarted").Equals(row["Status"].ToString()))
                    {
                        _logger.Info(String.Format("*****************ROW #{0} IS ALREADY PROCEED. SKIPPING THE PROCESSING.***********************", rowIndex));
                        continue;
                    }
                    // Preprocessing is optional and always precedes Upload when
                    // PreProcessorUploader is set.
                    if (PreProcessorUploader != null)
                    {
                        _logger.Info("Start Preprocessing the row.");
                        PreProcessorUploader.Process(row);
                        _logger.Info("Successfull preprocessed the row.");
                    }
                    Upload(row);
                    // The bar advances once per processed row, while its Maximum counts all rows,
                    // skipped ones included.
                    IncrementProgressBarValue(1);
                    _logger.Info(String.Format("*****************END PROCESSING ROW #{0}***********************", rowIndex));
                    rowIndex += 1;
                }
                int totalCount = 0, successCount = 0;
                PopulateUploadStatusDetails(out totalCount, out successCount);
                ResetProgressBar();
                var processId = Guid.NewGuid();
                // Writes ResultDataTable to the timestamped CSV; the file is opened only when the
                // user answers Yes.
                uiHelper.Export(outputFilePath, ResultDataTable);
                if (MessageBox.Show("Upload Completed!.\nResult CSV is also generated at " + outputFilePath + ". Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                    Process.Start(outputFilePath);
            }
            catch (BlankColumnNameException bcEx)
            {
                // These specific handlers must precede the general Exception handler; the column
                // index or name carried by the exception is shown to the user.
                _logger.Error("Blank column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(bcEx));
                ShowErrorMessage("Purchase sheet has blank header. Header Index: " + bcEx.ColumnIndex.ToString(), true);
            }
            catch (DuplicateColumnException dEx)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(dEx));
                ShowErrorMessage("Purchase sheet has duplicate header: " + dEx.ColumnName, true);
            }
            catch (Exception ex)
            {
                // Any other failure stops processing at the failing row, so the CSV export is not
                // reached, and the full exception detail is both logged and shown.
                string errMsg = "Exception while uploading the file. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errMsg);
                ShowErrorMessage(errMsg, false);
            }
        }
        /// <summary>
        /// Case-insensitive lookup among PurchasePartyNameLedgers that returns null when no name
        /// matches. A null name throws NullReferenceException and a missing map key throws
        /// KeyNotFoundException; both are logged and rethrown.
        /// </summary>
        private Ledger GetPurchaseLedgerByName(string name)
        {
            try
            {
                return ledgersMap["PurchasePartyNameLedgers"].FirstOrDefault(p => name.ToLower().Equals(p.Name.ToLower()));
            }
            catch (Exception ex)
            {
                string errorMsg = "Exception while getting purchase ledger for name. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMsg);
                throw;
            }
        }
        /// <summary>
        /// Exact, case-sensitive match on CompanyName that returns the first match or null; a null
        /// companyName throws, and the error is logged and rethrown.
        /// </summary>
        private CompanyMaster GetCompanyMaster(string companyName)
        {
            try
            {
                return companies.FirstOrDefault(c => companyName.Equals(c.CompanyName));
            }
            catch (Exception ex)
            {
                string errorMsg = "Exception while getting company name. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMsg);
                throw;
            }
        }
    }
}
