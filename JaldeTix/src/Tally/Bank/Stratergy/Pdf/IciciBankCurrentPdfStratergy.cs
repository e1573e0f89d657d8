/*
 * Turns a statement PDF into BankStatementEntity objects in two passes. GetDataTableForIciciFile
 * walks every page with PdfPig and Tabula. It names the DataTable's columns from the first
 * ColumnCount cells it meets and then appends each non-blank run of cells as a row, across all
 * later tables. GetBankStatementEntities reads each row by the names Transaction Date, Transaction
 * Remarks, ChequeNumber, DebitAmount and CreditAmount, stops at the first row with a blank date,
 * and keeps rows on or after FromDateTime unless UploadAllData is set. Unreadable amounts become
 * zero with a warning, while an unreadable date throws; both methods log and rethrow exceptions.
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
    public class IciciBankCurrentPdfStratergy : IBankPdfStratergy
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Decides, row by row, whether the date filter applies and where it starts.
        /// </summary>
        private BankStatementImportSettings BankStatementImportSettings { get; }

        public IciciBankCurrentPdfStratergy(BankStatementImportSettings bankStatementImportSettings)
        {
            this.BankStatementImportSettings = bankStatementImportSettings;
        }

        public List<BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                var dataTable = this.GetDataTableForIciciFile(bankStatementFilePath);

                List<BankStatementEntity> bankStatementEntities = new List<BankStatementEntity>();

                foreach (DataRow row in dataTable.Rows)
                {
                    BankStatementEntity bankStatementEntity = new BankStatementEntity();

                    // The first row with a blank date ends the loop, so any rows after it are
                    // never imported.
                    if (string.IsNullOrWhiteSpace(row["Transaction Date"].ToString()))
                    {
                        this._logger.Info("Reach end of the icici file for processing.");
                        break;
                    }

                    // Convert.ToDateTime follows the current culture; a value it cannot read
                    // throws FormatException and ends the import through the catch.
                    bankStatementEntity.TransactionDate = Convert.ToDateTime(row["Transaction Date"].ToString());

                    // Only a date strictly earlier than FromDateTime is dropped; a row dated
                    // exactly at FromDateTime passes.
                    if (this.BankStatementImportSettings.UploadAllData || !(this.BankStatementImportSettings.FromDateTime > bankStatementEntity.TransactionDate))
                    {
                        var description = row["Transaction Remarks"].ToString();

                        if (string.IsNullOrWhiteSpace(description))
                        {
                            description = string.Empty;
                        }

                        var chequeNumber = row["ChequeNumber"].ToString();

                        if (string.IsNullOrWhiteSpace(chequeNumber))
                        {
                            chequeNumber = string.Empty;
                        }

                        // Set on every imported row, to empty text when the cell is blank.
                        bankStatementEntity.InstrumentNumber = chequeNumber;

                        if (!string.IsNullOrWhiteSpace(description))
                        {
                            bankStatementEntity.Narration = description;
                        }

                        // Remarks "UPI/ABC" and cheque "123456" give "UPI/ABC - 123456"; a cheque
                        // alone gives "123456"; both blank leave Narration unset.
                        if (!string.IsNullOrWhiteSpace(chequeNumber))
                        {
                            if (!string.IsNullOrWhiteSpace(description))
                            {
                                bankStatementEntity.Narration += " - ";
                            }
                            bankStatementEntity.Narration += chequeNumber;
                        }

                        if (!string.IsNullOrWhiteSpace(row["DebitAmount"].ToString()))
                        {
                            // decimal.TryParse uses the current culture and accepts group
                            // separators, so "12,500.00" reads as 12500.00 under an English
                            // culture. Anything it rejects is stored as zero after the warning.
                            if (!decimal.TryParse(row["DebitAmount"].ToString(), out decimal debitAmount))
                            {
                                _logger.Warn($"Amount could not be read, so it is taken as zero. Value: {row["DebitAmount"]}");
                            }
                            bankStatementEntity.Withdrawal = debitAmount;
                        }

                        // A blank cell leaves Deposit unset; a row can carry both amounts if both
                        // cells hold text.
                        if (!string.IsNullOrWhiteSpace(row["CreditAmount"].ToString()))
                        {
                            if (!decimal.TryParse(row["CreditAmount"].ToString(), out decimal creditAmount))
                            {
                                _logger.Warn($"Amount could not be read, so it is taken as zero. Value: {row["CreditAmount"]}");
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
        /// One DataTable collects every table from every page, so each table must have the same
        /// column layout as the first.
        /// </summary>
        private DataTable GetDataTableForIciciFile(string bankStatementFilePath)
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
                                // While the DataTable is narrower than this table, each cell
                                // becomes a column name with line breaks removed. Once the widths
                                // match, all later cells, on this page and the next ones, are
                                // treated as data.
                                if (dataTable.Columns.Count < output.ColumnCount)
                                {
                                    var columnName = output.Cells[num].GetText();

                                    columnName = columnName.Replace("\r", string.Empty);
                                    columnName = columnName.Replace("\n", string.Empty);

                                    dataTable.Columns.Add(columnName);
                                }
                                else
                                {
                                    // A row is read as ColumnCount consecutive cells starting at
                                    // num; if Cells.Count is not a multiple of ColumnCount, the
                                    // last run indexes past the end and throws.
                                    var newRow = dataTable.NewRow();
                                    var isRowBlanck = true;
                                    for (int j = 0; j < output.ColumnCount; j++)
                                    {
                                        var text = output.Cells[num].GetText();

                                        text = text.Replace("\r", string.Empty);
                                        text = text.Replace("\n", string.Empty);

                                        // A run whose first cell reads exactly "TxnDate" is
                                        // skipped whole. With 7 columns and num at 14, num becomes
                                        // 21, the step back gives 20 and the loop's increment
                                        // gives 21, the start of the next run.
                                        if(j == 0 && "TxnDate".Equals(text))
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

                                    // Cancels the outer loop's coming increment, since the inner
                                    // loop already moved num to the next run's first cell.
                                    num--;

                                    // All-blank runs and skipped header runs never reach the
                                    // DataTable.
                                    if(!isRowBlanck)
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
                this._logger.Error($"Exception while getting datatable for icici pdf file. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw;
            }
        }
    }
}
