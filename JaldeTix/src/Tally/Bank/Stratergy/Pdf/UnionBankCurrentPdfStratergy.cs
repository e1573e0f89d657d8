/*
 * Turns a Union Bank current account statement PDF into bank statement entities.
 * GetDataTableForUbiFile flattens every ruled table that Tabula finds on each PdfPig page into one
 * DataTable. It names the columns from the first cells and drops blank rows and rows that repeat
 * the column names. GetBankStatementEntities reads that table by column name, stops at the first
 * blank date and filters by the import settings' start date. It builds each entity's narration
 * from the remarks, instrument ID and transaction ID. Exceptions in either method are logged and
 * rethrown.
 */
using BusinessEntity;
using JaldeTix.Tally.Bank.Stratergy.Pdf.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Tabula;
using Tabula.Extractors;
using UglyToad.PdfPig;

namespace JaldeTix.Tally.Bank.Stratergy.Pdf
{
    public class UnionBankCurrentPdfStratergy : IBankPdfStratergy
    {
        private readonly log4net.ILog _logger
            = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private BankStatementImportSettings BankStatementImportSettings { get; }

        private string _appDataFolder = string.Empty;

        public UnionBankCurrentPdfStratergy(BankStatementImportSettings bankStatementImportSettings)
        {
            BankStatementImportSettings = bankStatementImportSettings;
        }

        /// <summary>
        /// Reads Date, Remarks, Instr. ID, Tran Id-1, Withdrawals and Deposits by name. Header text
        /// keeps its line breaks here, so each name must match the PDF cell exactly or the indexer
        /// throws.
        /// </summary>
        public List<BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                DataTable dt = GetDataTableForUbiFile(bankStatementFilePath);
                List<BankStatementEntity> bankStatementEntities = new List<BankStatementEntity>();
                foreach (DataRow row in dt.Rows)
                {
                    BankStatementEntity newEntry = new BankStatementEntity();
                    // The first blank date stops processing; later rows are never read.
                    if (string.IsNullOrWhiteSpace(row["Date"].ToString()))
                    {
                        _logger.Info("Reach end of the ubi file for processing.");
                        break;
                    }
                    
                    // The date and amounts go through Convert with the current culture; an
                    // unreadable cell throws and ends the import through the catch below.
                    newEntry.TransactionDate = Convert.ToDateTime(row["Date"].ToString());
                    // Skips rows dated before FromDateTime unless UploadAllData is set.
                    if (!BankStatementImportSettings.UploadAllData
                        && BankStatementImportSettings.FromDateTime > newEntry.TransactionDate)
                    {
                        continue;
                    }

                    string narration = row["Remarks"].ToString();
                    if (string.IsNullOrWhiteSpace(narration))
                    {
                        narration = string.Empty;
                    }
                    newEntry.Narration = narration;

                    string instrumentNumber = row["Instr. ID"].ToString();
                    if (string.IsNullOrWhiteSpace(instrumentNumber))
                    {
                        instrumentNumber = string.Empty;
                    }
                    newEntry.InstrumentNumber = instrumentNumber;

                    string transactionId = row["Tran Id-1"].ToString();
                    // The instrument ID is appended after ' - ' when remarks exist, otherwise on
                    // its own.
                    if (!string.IsNullOrWhiteSpace(instrumentNumber))
                    {
                        if (!string.IsNullOrWhiteSpace(narration))
                        {
                            newEntry.Narration += $" - ";
                        }
                        newEntry.Narration += instrumentNumber;
                    }
                    if (string.IsNullOrWhiteSpace(transactionId))
                    {
                        transactionId = string.Empty;
                    }
                    // The transaction ID gets a 'Transaction ID:' prefix and is appended with no
                    // separator, and only when the remarks were non-blank. Remarks 'UPI/PAY',
                    // instrument '000123' and ID 'S98765' give 'UPI/PAY - 000123Transaction
                    // ID:S98765'; blank remarks drop the ID.
                    if (!string.IsNullOrWhiteSpace(transactionId))
                    {
                        transactionId = "Transaction ID:" + transactionId;
                    }
                    if (!string.IsNullOrWhiteSpace(narration))
                    {
                        newEntry.Narration += transactionId;
                    }

                    // Blank Withdrawals or Deposits cells leave that amount unassigned.
                    if (!string.IsNullOrWhiteSpace(row["Withdrawals"].ToString()))
                    {
                        newEntry.Withdrawal = Convert.ToDecimal(row["Withdrawals"].ToString());
                    }
                    if (!string.IsNullOrWhiteSpace(row["Deposits"].ToString()))
                    {
                        newEntry.Deposit = Convert.ToDecimal(row["Deposits"].ToString());
                    }
                    bankStatementEntities.Add(newEntry);
                }

                return bankStatementEntities;
            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while getting bank statement entities. Exception: "
                    + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Columns are shared across all tables and pages. The first ColumnCount cells met become
        /// column names, and later cells are grouped ColumnCount at a time into rows, which relies
        /// on Cells being in row order with whole rows.
        /// </summary>
        private DataTable GetDataTableForUbiFile(string bankStatementFilePath)
        {
            try
            {
                DataTable resultDataTable = new DataTable();

                using (PdfDocument document = PdfDocument.Open(bankStatementFilePath, new ParsingOptions() { ClipPaths = true }))
                {

                    int numberOfPages = document.NumberOfPages;

                    for (int i = 1; i <= numberOfPages; i++)
                    {
                        PageArea page = ObjectExtractor.Extract(document, i);

                        // detect tables
                        var spreadsheets = (new SpreadsheetExtractionAlgorithm()).Extract(page);
                        foreach (var table in spreadsheets)
                        {
                            for (int j = 0; j < table.Cells.Count(); j++)
                            {
                                if (resultDataTable.Columns.Count < table.ColumnCount)
                                {
                                    resultDataTable.Columns.Add(table.Cells[j].GetText());
                                    continue;
                                }

                                DataRow newRow = resultDataTable.NewRow();
                                bool isEmpty = true;
                                bool isHeader = true;
                                // j moves forward one cell per column inside this loop; the j--
                                // after it offsets the outer j++ so the next row begins at the
                                // next unread cell.
                                for (int k = 0; k < table.ColumnCount; k++)
                                {
                                    newRow[k] = table.Cells[j].GetText();
                                    if (isEmpty && !string.IsNullOrWhiteSpace(newRow[k].ToString()))
                                    {
                                        isEmpty = false;
                                    }
                                    // isHeader survives only if every non-blank cell equals the
                                    // column name at its position; blank cells never clear it. A
                                    // header repeated on a later page, or a row whose filled cells
                                    // all echo their headings, is therefore treated as a header.
                                    if (isHeader && !string.IsNullOrWhiteSpace(newRow[k].ToString())
                                        && newRow[k].ToString() != resultDataTable.Columns[k].ColumnName)
                                    {
                                        isHeader = false;
                                    }
                                    j++;
                                }
                                j--;
                                // A row is kept only when it has some non-blank text and is not a
                                // repeated header; an all-blank row fails both tests.
                                if (!isEmpty && !isHeader)
                                {
                                    resultDataTable.Rows.Add(newRow);
                                }
                            }
                        }
                    }
                }
                return resultDataTable;
            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while getting datatable for ubi pdf file. Exception: "
                    + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
    }
}
