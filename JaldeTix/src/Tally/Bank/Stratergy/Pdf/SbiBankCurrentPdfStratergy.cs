/*
 * Imports a statement PDF in two passes. GetDataTableForSbiFile reads every page with PdfPig and
 * Tabula into one DataTable, and GetBankStatementEntities maps that table's rows to
 * BankStatementEntity objects. Column names come from the first ColumnCount cells met, with line
 * breaks removed. Later cells are read in runs of ColumnCount, one run per row, dropping runs that
 * are all blank or start with "TxnDate". The mapping reads TxnDate, Description, RefNo./ChequeNo.,
 * Debit and Credit by name, stops at the first blank date, and keeps rows on or after FromDateTime
 * unless UploadAllData is set. Exceptions are logged and rethrown.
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
    public class SbiBankCurrentPdfStratergy : IBankPdfStratergy
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        private BankStatementImportSettings BankStatementImportSettings { get; }

        public SbiBankCurrentPdfStratergy(BankStatementImportSettings bankStatementImportSettings)
        {
            this.BankStatementImportSettings = bankStatementImportSettings;
        }

        public List<BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                var dataTable = this.GetDataTableForSbiFile(bankStatementFilePath);

                List<BankStatementEntity> bankStatementEntities = new List<BankStatementEntity>();

                foreach (DataRow row in dataTable.Rows)
                {
                    BankStatementEntity bankStatementEntity = new BankStatementEntity();

                    // Stops at the first row without a date; later rows are ignored even if they
                    // hold transactions.
                    if(string.IsNullOrWhiteSpace(row["TxnDate"].ToString()))
                    {
                        this._logger.Info("Reach end of the sbi file for processing.");
                        break;
                    }

                    // Current-culture parse; an unreadable date throws FormatException and the
                    // import fails as a whole.
                    bankStatementEntity.TransactionDate = Convert.ToDateTime(row["TxnDate"].ToString());

                    // With FromDateTime at midnight on 1 April, a 1 April row is kept and a 31
                    // March row is dropped; UploadAllData keeps both.
                    if (this.BankStatementImportSettings.UploadAllData || !(this.BankStatementImportSettings.FromDateTime > bankStatementEntity.TransactionDate))
                    {
                        var description = row["Description"].ToString();

                        if(string.IsNullOrWhiteSpace(description))
                        {
                            description = string.Empty;
                        }

                        // The "RefNo./ChequeNo." cell fills InstrumentNumber as it stands, or with
                        // empty text when blank.
                        var chequeNumber = row["RefNo./ChequeNo."].ToString();

                        if (string.IsNullOrWhiteSpace(chequeNumber))
                        {
                            chequeNumber = string.Empty;
                        }

                        bankStatementEntity.InstrumentNumber = chequeNumber;

                        if(!string.IsNullOrWhiteSpace(description))
                        {
                            bankStatementEntity.Narration = description;
                        }

                        // Description "BY TRANSFER" plus "TRF123" gives "BY TRANSFER - TRF123";
                        // the number alone is used when the description is blank.
                        if(!string.IsNullOrWhiteSpace(chequeNumber))
                        {
                            if(!string.IsNullOrWhiteSpace(description))
                            {
                                bankStatementEntity.Narration += " - ";
                            }
                            bankStatementEntity.Narration += chequeNumber;
                        }

                        // Convert.ToDecimal uses the current culture and throws FormatException on
                        // text it cannot read, which ends the import; a blank cell leaves the
                        // amount unset.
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

        /// <summary>
        /// Every table on every page feeds one DataTable, so all tables must share the first
        /// table's column layout.
        /// </summary>
        private DataTable GetDataTableForSbiFile(string bankStatementFilePath)
        {
            try
            {
                DataTable dataTable = new DataTable();

                string pdf = bankStatementFilePath;
                using (var document = PdfDocument.Open(pdf, new ParsingOptions() { ClipPaths = true }))
                {

                    var NumberOfPages = document.NumberOfPages;

                    // PdfPig numbers pages from 1, so the loop runs from 1 through NumberOfPages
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
                                // Takes column names only while the DataTable has fewer columns
                                // than this table; on later pages the columns already exist, so
                                // every cell there is data.
                                if (dataTable.Columns.Count < output.ColumnCount)
                                {
                                    var columnName = output.Cells[num].GetText();

                                    columnName = columnName.Replace("\r", string.Empty);
                                    columnName = columnName.Replace("\n", string.Empty);

                                    dataTable.Columns.Add(columnName);
                                }
                                else
                                {
                                    // Reads ColumnCount consecutive cells from num; if Cells.Count
                                    // is not a multiple of ColumnCount, the last run reads past
                                    // the end and throws.
                                    var newRow = dataTable.NewRow();
                                    var isRowBlanck = true;
                                    for (int j = 0; j < output.ColumnCount; j++)
                                    {
                                        var text = output.Cells[num].GetText();

                                        text = text.Replace("\r", string.Empty);
                                        text = text.Replace("\n", string.Empty);

                                        // A repeated "TxnDate" header is skipped whole. With 7
                                        // columns and num at 21, num becomes 28, then 27 after the
                                        // step back, then 28 after the loop's increment.
                                        if (j == 0 && "TxnDate".Equals(text))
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

                                    // The inner loop already left num on the next run's first
                                    // cell, so this step back cancels the outer loop's increment.
                                    num--;

                                    // All-blank runs and skipped headers are never added.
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
                this._logger.Error($"Exception while getting datatable for sbi pdf file. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw;
            }
        }
    }
}
