/*
 * Imports a statement PDF into BankStatementEntity objects through a DataTable built by
 * GetDataTableForSbiFile. That method reads every page with PdfPig and Tabula and ignores the
 * first table found on each page. It names the columns from the first cells of the remaining
 * tables and adds each later run of cells as a row, unless its first cell is blank or repeats the
 * "Transaction Date" header. GetBankStatementEntities then reads Transaction Date, Particulars,
 * ChequeNo, Debit and Credit by name, stops at the first blank date, and filters by FromDateTime
 * unless UploadAllData is set. Failures are logged and rethrown.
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
    public class IdfcFirstBankCurrentPdfStratergy : IBankPdfStratergy
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        private BankStatementImportSettings BankStatementImportSettings { get; }

        public IdfcFirstBankCurrentPdfStratergy(BankStatementImportSettings bankStatementImportSettings)
        {
            this.BankStatementImportSettings = bankStatementImportSettings;
        }

        public List<BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                // An exception from building the table is logged inside that method, then logged
                // again by the catch below before being rethrown.
                var dataTable = this.GetDataTableForSbiFile(bankStatementFilePath);

                List<BankStatementEntity> bankStatementEntities = new List<BankStatementEntity>();

                foreach (DataRow row in dataTable.Rows)
                {
                    BankStatementEntity bankStatementEntity = new BankStatementEntity();

                    // A blank date ends the loop; rows after it are not read.
                    if(string.IsNullOrWhiteSpace(row["Transaction Date"].ToString()))
                    {
                        this._logger.Info("Reach end of the sbi file for processing.");
                        break;
                    }

                    // Uses the current culture; a date it cannot read throws and aborts the
                    // import.
                    bankStatementEntity.TransactionDate = Convert.ToDateTime(row["Transaction Date"].ToString());

                    // A row is kept when UploadAllData is set or its date is on or after
                    // FromDateTime. A row dated 1 April passes a start of midnight on 1 April,
                    // while a row dated 31 March does not.
                    if (this.BankStatementImportSettings.UploadAllData || !(this.BankStatementImportSettings.FromDateTime > bankStatementEntity.TransactionDate))
                    {
                        var description = row["Particulars"].ToString();

                        if(string.IsNullOrWhiteSpace(description))
                        {
                            description = string.Empty;
                        }

                        var chequeNumber = row["ChequeNo"].ToString();

                        if (string.IsNullOrWhiteSpace(chequeNumber))
                        {
                            chequeNumber = string.Empty;
                        }

                        // Always assigned, as empty text when the ChequeNo cell is blank.
                        bankStatementEntity.InstrumentNumber = chequeNumber;

                        if(!string.IsNullOrWhiteSpace(description))
                        {
                            bankStatementEntity.Narration = description;
                        }

                        // "IMPS 4455" plus cheque "771200" becomes "IMPS 4455 - 771200"; a cheque
                        // alone becomes the whole narration.
                        if(!string.IsNullOrWhiteSpace(chequeNumber))
                        {
                            if(!string.IsNullOrWhiteSpace(description))
                            {
                                bankStatementEntity.Narration += " - ";
                            }
                            bankStatementEntity.Narration += chequeNumber;
                        }

                        // Convert.ToDecimal reads with the current culture and throws
                        // FormatException on text it cannot parse, which stops the whole import; a
                        // blank cell leaves Withdrawal unset.
                        if(!string.IsNullOrWhiteSpace(row["Debit"].ToString()))
                        {
                            bankStatementEntity.Withdrawal = Convert.ToDecimal(row["Debit"].ToString());
                        }

                        if (!string.IsNullOrWhiteSpace(row["Credit"].ToString()))
                        {
                            bankStatementEntity.Deposit = Convert.ToDecimal(row["Credit"].ToString());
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

        private DataTable GetDataTableForSbiFile(string bankStatementFilePath)
        {
            try
            {
                DataTable dataTable = new DataTable();

                string pdf = bankStatementFilePath;
                using (var document = PdfDocument.Open(pdf, new ParsingOptions() { ClipPaths = true }))
                {

                    var NumberOfPages = document.NumberOfPages;

                    for (var p = 1; p <= NumberOfPages; p++)
                    {
                        var page = Tabula.ObjectExtractor.Extract(document, p);

                        IExtractionAlgorithm extractor = new SpreadsheetExtractionAlgorithm();

                        var tables = extractor.Extract(page);

                        for (var i = 0; i < tables.Count; i++)
                        {
                            // Table index 0 on every page is never read, so its cells give neither
                            // column names nor rows.
                            if (i != 0)
                            {
                                var test = tables[i];

                                for (int num = 0; num < test.Cells.Count; num++)
                                {
                                    // The first ColumnCount cells of the first table read become
                                    // column names. After that the DataTable is at least as wide,
                                    // and every cell is treated as data. A repeated name makes
                                    // Columns.Add throw.
                                    if (dataTable.Columns.Count < test.ColumnCount)
                                    {
                                        var columnName = test.Cells[num].GetText();

                                        columnName = columnName.Replace("\r", string.Empty);
                                        columnName = columnName.Replace("\n", string.Empty);

                                        dataTable.Columns.Add(columnName);
                                    }
                                    else
                                    {
                                        // Reads ColumnCount consecutive cells from num, one per
                                        // column; a short final run makes the index run past
                                        // Cells.Count and throw.
                                        var newRow = dataTable.NewRow();
                                        var isRowBlanck = true;
                                        for (int j = 0; j < test.ColumnCount; j++)
                                        {
                                            var text = test.Cells[num].GetText();

                                            text = text.Replace("\r", string.Empty);
                                            text = text.Replace("\n", string.Empty);

                                            if (j == 0)
                                            {
                                                // A blank first cell or a repeated "Transaction
                                                // Date" header skips the whole run. With 6 columns
                                                // and num at 12, num becomes 18, then 17 after the
                                                // step back, then 18 after the loop's increment.
                                                if(string.IsNullOrWhiteSpace(text) || "Transaction Date".Equals(text))
                                                {
                                                    num += test.ColumnCount;
                                                    break;
                                                }
                                            }

                                            newRow[j] = text;

                                            if (isRowBlanck && !string.IsNullOrWhiteSpace(newRow[j].ToString()))
                                            {
                                                isRowBlanck = false;
                                            }

                                            num++;
                                        }

                                        // The inner loop has already moved num past the run, so
                                        // stepping back cancels the outer loop's increment and
                                        // keeps runs aligned.
                                        num--;

                                        // Runs that are all whitespace, or were cut short above,
                                        // are left out.
                                        if (!isRowBlanck)
                                        {
                                            dataTable.Rows.Add(newRow);
                                        }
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
