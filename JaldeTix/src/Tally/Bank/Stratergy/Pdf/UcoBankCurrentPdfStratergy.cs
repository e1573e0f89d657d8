/*
 * Reads a statement PDF page by page with PdfPig and Tabula's spreadsheet extraction, walking each
 * table row by row. The first row of each table on page 1 supplies the DataTable's columns, and
 * the second row of those tables is passed over. Later rows become DataRows unless their first
 * cell is blank, reads GRAND TOTAL or repeats the first header. GetBankStatementEntities then
 * reads Date, Particulars, Chq.No., Withdrawals and Deposits by name and stops at the first row
 * with a blank Date. It turns each row dated on or after FromDateTime, or every row when
 * UploadAllData is set, into a BankStatementEntity. Exceptions are logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

using JaldeTix.Tally.Bank.Stratergy.Pdf.Interface;

using log4net;

using Tabula.Extractors;

using UglyToad.PdfPig;

using Utility;

using BusinessEntity;

namespace JaldeTix.Tally.Bank.Stratergy.Pdf
{
    public class UcoBankCurrentPdfStratergy : IBankPdfStratergy
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        private BankStatementImportSettings BankStatementImportSettings { get; }

        public UcoBankCurrentPdfStratergy(BankStatementImportSettings bankStatementImportSettings)
        {
            this.BankStatementImportSettings = bankStatementImportSettings;
        }

        public List<BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                var dataTable = this.GetDataTableForUcoFile(bankStatementFilePath);

                List<BankStatementEntity> bankStatementEntities = new List<BankStatementEntity>();

                foreach (DataRow row in dataTable.Rows)
                {
                    BankStatementEntity bankStatementEntity = new BankStatementEntity();

                    // The first row with a blank Date ends the loop; nothing after it is imported.
                    if (string.IsNullOrWhiteSpace(row["Date"].ToString()))
                    {
                        this._logger.Info("Reach end of the uco file for processing.");
                        break;
                    }

                    // Current-culture parse; unreadable text throws FormatException and aborts the
                    // import.
                    bankStatementEntity.TransactionDate = Convert.ToDateTime(row["Date"].ToString());

                    // Kept when UploadAllData is set or the date is not before FromDateTime, so a
                    // row dated exactly at the start is imported.
                    if (this.BankStatementImportSettings.UploadAllData || !(this.BankStatementImportSettings.FromDateTime > bankStatementEntity.TransactionDate))
                    {
                        var description = row["Particulars"].ToString();

                        if (string.IsNullOrWhiteSpace(description))
                        {
                            description = string.Empty;
                        }

                        var chequeNumber = row["Chq.No."].ToString();

                        if (string.IsNullOrWhiteSpace(chequeNumber))
                        {
                            chequeNumber = string.Empty;
                        }

                        // Always set, to empty text when Chq.No. is blank.
                        bankStatementEntity.InstrumentNumber = chequeNumber;

                        if (!string.IsNullOrWhiteSpace(description))
                        {
                            bankStatementEntity.Narration = description;
                        }

                        // Particulars "CASH DEP" with cheque "2231" gives "CASH DEP - 2231"; a
                        // cheque alone is the whole narration.
                        if (!string.IsNullOrWhiteSpace(chequeNumber))
                        {
                            if (!string.IsNullOrWhiteSpace(description))
                            {
                                bankStatementEntity.Narration += " - ";
                            }
                            bankStatementEntity.Narration += chequeNumber;
                        }

                        // Convert.ToDecimal uses the current culture and throws FormatException on
                        // text it cannot parse; a blank cell leaves the amount unset.
                        if (!string.IsNullOrWhiteSpace(row["Withdrawals"].ToString()))
                        {
                            bankStatementEntity.Withdrawal = Convert.ToDecimal(row["Withdrawals"].ToString());
                        }

                        if (!string.IsNullOrWhiteSpace(row["Deposits"].ToString()))
                        {
                            bankStatementEntity.Deposit = Convert.ToDecimal(row["Deposits"].ToString());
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
        /// Reads each table through Tabula's Rows, so row boundaries come from the extractor rather
        /// than from counting cells; all pages feed one DataTable.
        /// </summary>
        private DataTable GetDataTableForUcoFile(string bankStatementFilePath)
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
                        // Logs each page number, so a failure can be tied to the page being read.
                        this._logger.Info($"Page Number: {p}");

                        var page = Tabula.ObjectExtractor.Extract(document, p);

                        IExtractionAlgorithm extractor = new SpreadsheetExtractionAlgorithm();

                        var tables = extractor.Extract(page);

                        foreach (Tabula.Table output in tables)
                        {
                            for (int num = 0; num < output.Rows.Count; num++)
                            {
                                // Row 0 of each table on page 1 supplies the column names. The
                                // header check below compares against Columns[0], so page 1 must
                                // yield a header before any later row is read.
                                if (p == 1 && num == 0)
                                {
                                    for (int j = 0; j < output.ColumnCount; j++)
                                    {
                                        // Takes the names from the first ColumnCount entries of
                                        // Cells, read as the table's first row, with line breaks
                                        // removed; a repeated name makes Columns.Add throw.
                                        var columnName = output.Cells[j].GetText();

                                        columnName = columnName.Replace("\r", string.Empty);
                                        columnName = columnName.Replace("\n", string.Empty);

                                        dataTable.Columns.Add(columnName);
                                    }
                                }
                                else
                                {
                                    // Row 1 of each table on page 1 is never imported.
                                    if (p == 1 && num == 1)
                                    {
                                        continue;
                                    }

                                    var newRow = dataTable.NewRow();
                                    var isRowBlanck = true;
                                    for (int j = 0; j < output.ColumnCount; j++)
                                    {
                                        // Text comes from Rows[num], one cell per column j, with
                                        // line breaks removed before any check.
                                        var text = output.Rows[num][j].GetText();

                                        text = text.Replace("\r", string.Empty);
                                        text = text.Replace("\n", string.Empty);

                                        // A blank first cell stops the row before anything is
                                        // written, so the row stays blank and is dropped.
                                        if (j == 0 && string.IsNullOrWhiteSpace(text))
                                        {
                                            break;
                                        }

                                        // The "GRAND TOTAL" row and a header row repeated on a
                                        // later page also stop before any cell is written, so
                                        // they are never added.
                                        if(j == 0 && ("GRAND TOTAL".Equals(text) || dataTable.Columns[0].ColumnName.Equals(text)))
                                        {
                                            j += output.ColumnCount;
                                            break;
                                        }

                                        newRow[j] = text;

                                        if (isRowBlanck && !string.IsNullOrWhiteSpace(newRow[j].ToString()))
                                        {
                                            isRowBlanck = false;
                                        }
                                    }

                                    // Only rows with some non-whitespace text are added.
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
                this._logger.Error($"Exception while getting datatable for uco pdf file. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw;
            }
        }
    }
}
