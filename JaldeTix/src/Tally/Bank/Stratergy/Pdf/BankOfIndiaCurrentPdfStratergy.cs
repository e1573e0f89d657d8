/*
 * Reads a bank statement PDF page by page with PdfPig and Tabula, flattens every detected table
 * into one DataTable, and maps its rows to BankStatementEntity objects. GetBankStatementEntities
 * calls GetDataTableForBankOfIndiaFile once. That method names the columns from the first header
 * row it meets and adds each later non-blank run of cells as a row. Cells are then read by the
 * header texts Txn Date, Description, Cheque No, Withdrawal and Deposits, so a PDF whose header
 * text differs makes the DataRow indexer throw. Rows dated before FromDateTime are dropped unless
 * UploadAllData is set, and both methods log an exception and rethrow it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

using JaldeTix.Tally.Bank.Stratergy.Pdf.Interface;

using log4net;

using Tabula.Extractors;

using UglyToad.PdfPig;

using Utility;

using BusinessEntity;

namespace JaldeTix.Tally.Bank.Stratergy.Pdf
{
    public class BankOfIndiaCurrentPdfStratergy : IBankPdfStratergy
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Read on every row: UploadAllData turns the date filter off; otherwise FromDateTime is an
        /// inclusive lower bound on TransactionDate.
        /// </summary>
        private BankStatementImportSettings BankStatementImportSettings { get; }

        public BankOfIndiaCurrentPdfStratergy(BankStatementImportSettings bankStatementImportSettings)
        {
            this.BankStatementImportSettings = bankStatementImportSettings;
        }

        public List<BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                var dataTable = this.GetDataTableForBankOfIndiaFile(bankStatementFilePath);

                List<BankStatementEntity> bankStatementEntities = new List<BankStatementEntity>();

                var rowNumber = 0;
                foreach (DataRow row in dataTable.Rows)
                {
                    // Counts every DataRow, skipped ones included, so the logged number is the
                    // row's 1-based position in the DataTable.
                    this._logger.Info($"Processing row no: {++rowNumber}");

                    BankStatementEntity bankStatementEntity = new BankStatementEntity();

                    // A dateless row is skipped and the loop goes on, so a blank row between
                    // transactions does not end the import.
                    if (string.IsNullOrWhiteSpace(row["Txn Date"].ToString()))
                    {
                        this._logger.Info("Blank row found while processing the boi file.");
                        continue;
                    }

                    // Parsed with the current culture; text that is not a date throws
                    // FormatException, which ends the whole import through the catch below.
                    bankStatementEntity.TransactionDate = Convert.ToDateTime(row["Txn Date"].ToString());

                    // With FromDateTime at midnight on 1 April, a row dated 31 March is dropped
                    // and one dated 1 April is kept, because only a strictly earlier date fails
                    // the test.
                    if (this.BankStatementImportSettings.UploadAllData || !(this.BankStatementImportSettings.FromDateTime > bankStatementEntity.TransactionDate))
                    {
                        var description = row["Description"].ToString();

                        if (string.IsNullOrWhiteSpace(description))
                        {
                            description = string.Empty;
                        }

                        var chequeNumber = row["Cheque No"].ToString();

                        if (string.IsNullOrWhiteSpace(chequeNumber))
                        {
                            chequeNumber = string.Empty;
                        }

                        // InstrumentNumber is always set, to empty text when the cell is blank,
                        // while Narration stays unset when description and cheque are both blank.
                        bankStatementEntity.InstrumentNumber = chequeNumber;

                        if (!string.IsNullOrWhiteSpace(description))
                        {
                            bankStatementEntity.Narration = description;
                        }

                        // Description "NEFT ABC" with cheque "004512" gives "NEFT ABC - 004512"; a
                        // cheque alone gives "004512" with no separator.
                        if (!string.IsNullOrWhiteSpace(chequeNumber))
                        {
                            if (!string.IsNullOrWhiteSpace(description))
                            {
                                bankStatementEntity.Narration += " - ";
                            }
                            bankStatementEntity.Narration += chequeNumber;
                        }

                        // A blank cell leaves Withdrawal at its default instead of writing zero.
                        if (!string.IsNullOrWhiteSpace(row["Withdrawal"].ToString()))
                        {
                            // TryParse yields 0 on failure, so malformed amount text is imported
                            // as zero, with a warning in the log.
                            if (!decimal.TryParse(row["Withdrawal"].ToString(), out decimal debitAmount))
                            {
                                _logger.Warn($"Amount could not be read, so it is taken as zero. Value: {row["Withdrawal"]}");
                            }
                            bankStatementEntity.Withdrawal = debitAmount;
                        }

                        if (!string.IsNullOrWhiteSpace(row["Deposits"].ToString()))
                        {
                            if (!decimal.TryParse(row["Deposits"].ToString(), out decimal creditAmount))
                            {
                                _logger.Warn($"Amount could not be read, so it is taken as zero. Value: {row["Deposits"]}");
                            }
                            bankStatementEntity.Deposit = creditAmount;
                        }

                        bankStatementEntities.Add(bankStatementEntity);
                    }
                }

                return bankStatementEntities;
            }
            catch (Exception exception)
            {
                this._logger.Error($"Exception while getting bank statement entities. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw;
            }
        }

        /// <summary>
        /// Cells are read as consecutive runs of ColumnCount cells, one run per table row, and
        /// every table on every page feeds the same DataTable.
        /// </summary>
        private DataTable GetDataTableForBankOfIndiaFile(string bankStatementFilePath)
        {
            try
            {
                DataTable dataTable = new DataTable();

                string pdf = bankStatementFilePath;
                using (var document = PdfDocument.Open(pdf, new ParsingOptions() { ClipPaths = true }))
                {

                    var NumberOfPages = document.NumberOfPages;

                    // PdfPig numbers pages from 1, so p runs from 1 through NumberOfPages
                    // inclusive.
                    for (var p = 1; p <= NumberOfPages; p++)
                    {
                        var page = Tabula.ObjectExtractor.Extract(document, p);

                        IExtractionAlgorithm extractor = new SpreadsheetExtractionAlgorithm();

                        var tables = extractor.Extract(page);

                        foreach (Tabula.Table output in tables)
                        {
                            for (int num = 0; num < output.Cells.Count; num++)
                            {
                                // Names are taken only while the DataTable is narrower than the
                                // current table. The column set lasts across pages, so later
                                // tables of equal width go straight to the row branch. A repeated
                                // name makes Columns.Add throw DuplicateNameException.
                                if (dataTable.Columns.Count < output.ColumnCount)
                                {
                                    var columnName = output.Cells[num].GetText();

                                    columnName = columnName.Replace("\r", string.Empty);
                                    columnName = columnName.Replace("\n", string.Empty);

                                    dataTable.Columns.Add(columnName);
                                }
                                else
                                {
                                    // Each pass reads ColumnCount cells from num onward; if
                                    // Cells.Count is not a multiple of ColumnCount, the last run
                                    // indexes past the end and throws.
                                    var newRow = dataTable.NewRow();
                                    var isRowBlanck = true;
                                    for (int j = 0; j < output.ColumnCount; j++)
                                    {
                                        var text = output.Cells[num].GetText();

                                        text = text.Replace("\r", string.Empty);
                                        text = text.Replace("\n", string.Empty);

                                        // A run starting with "Sl No" is a repeated header. With 5
                                        // columns and num at 10, num becomes 15, the step back
                                        // below makes it 14 and the loop's increment makes it 15,
                                        // so the whole run is passed over. The empty check always
                                        // holds on a fresh row, whose unset cells read as empty
                                        // text.
                                        if (j == 0 && "Sl No".Equals(text) && string.IsNullOrWhiteSpace(newRow[j].ToString()))
                                        {
                                            num += output.ColumnCount;
                                            break;
                                        }

                                        newRow[j] = text;

                                        if (isRowBlanck && !string.IsNullOrWhiteSpace(newRow[j].ToString()))
                                        {
                                            isRowBlanck = false;
                                        }

                                        num++;
                                    }

                                    // The inner loop leaves num on the next run's first cell and
                                    // the outer loop adds one more, so stepping back keeps runs
                                    // aligned. A 5-column run from 5 ends at 10, becomes 9 here
                                    // and is 10 again on the next pass.
                                    num--;

                                    // Runs whose cells are all whitespace, and header runs cut
                                    // short above, are not added.
                                    if (!isRowBlanck)
                                    {
                                        dataTable.Rows.Add(newRow);
                                    }
                                }

                            }
                        }
                    }
                }
                return dataTable;
            }
            catch (Exception exception)
            {
                this._logger.Error($"Exception while getting datatable for sbi pdf file. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw;
            }
        }
    }
}
