/*
 * Turns an RBL Bank savings-account PDF statement into BankStatementEntity objects.
 * GetDataTableForRblFile runs Tabula's spreadsheet extractor on every page and takes column names
 * from the first kept table on page 1. It copies cells by position into a string DataTable,
 * keeping only rows whose first cell parses as a date. GetBankStatementEntities then maps the
 * upper-case headed columns to entities with the start-date filter, parsing amounts strictly.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using BusinessEntity;
using JaldeTix.Tally.Bank.Stratergy.Pdf.Interface;
using Tabula;
using Tabula.Detectors;
using Tabula.Extractors;
using UglyToad.PdfPig;
using Utility;

namespace JaldeTix.Tally.Bank.Stratergy.Pdf
{
    public class RblBankSavingsPdfStratergy : IBankPdfStratergy
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Supplies UploadAllData and FromDateTime for the date filter.
        /// </summary>
        private BankStatementImportSettings BankStatementImportSettings { get; }

        public RblBankSavingsPdfStratergy(BankStatementImportSettings bankStatementImportSettings)
        {
            BankStatementImportSettings = bankStatementImportSettings;
        }

        /// <summary>
        /// Reads columns by the exact header texts DATE, TRANSACTION DETAILS, CHQ.NO., WITHDRAWAL
        /// AMT and DEPOSIT AMT, with line breaks removed.
        /// </summary>
        public List<BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                DataTable rblBankTable = GetDataTableForRblFile(bankStatementFilePath);
                List<BankStatementEntity> bankStatementEntities = new List<BankStatementEntity>();

                foreach (DataRow dataRow in rblBankTable.Rows)
                {
                    BankStatementEntity bankStatementEntity = new BankStatementEntity();

                    // A blank DATE stops the loop, and rows after it are not imported.
                    if (string.IsNullOrWhiteSpace(dataRow["DATE"].ToString()))
                    {
                        _logger.Info("Reach end of the rbl file for processing.");
                        break;
                    }

                    // Column 0 of every stored row held text that DateTime.TryParse accepted, so
                    // this conversion succeeds when DATE is the header's first column.
                    bankStatementEntity.TransactionDate = Convert.ToDateTime(dataRow["DATE"].ToString());

                    // Kept when UploadAllData is set or the date is on or after FromDateTime.
                    if (BankStatementImportSettings.UploadAllData ||
                        !(BankStatementImportSettings.FromDateTime > bankStatementEntity.TransactionDate))
                    {
                        string narration = dataRow["TRANSACTION DETAILS"].ToString();
                        if (string.IsNullOrWhiteSpace(narration))
                        {
                            narration = string.Empty;
                        }

                        string instrumentNo = dataRow["CHQ.NO."].ToString();
                        if (string.IsNullOrWhiteSpace(instrumentNo))
                        {
                            instrumentNo = string.Empty;
                        }

                        bankStatementEntity.InstrumentNumber = instrumentNo;

                        if (!string.IsNullOrWhiteSpace(narration))
                        {
                            bankStatementEntity.Narration = narration;
                        }

                        // A narration of "UPI/123" with cheque "456" gives "UPI/123 - 456". A
                        // cheque alone gives just "456".
                        if (!string.IsNullOrWhiteSpace(instrumentNo))
                        {
                            if (!string.IsNullOrWhiteSpace(narration))
                            {
                                bankStatementEntity.Narration += " - ";
                            }

                            bankStatementEntity.Narration += instrumentNo;
                        }

                        if (!string.IsNullOrWhiteSpace(dataRow["WITHDRAWAL AMT"].ToString()))
                        {
                            // Text that the current culture cannot parse throws instead of
                            // becoming 0.
                            var withdraw = decimal.Parse(dataRow["WITHDRAWAL AMT"].ToString());
                            bankStatementEntity.Withdrawal = withdraw;
                        }

                        if (!string.IsNullOrWhiteSpace(dataRow["DEPOSIT AMT"].ToString()))
                        {
                            var deposit = decimal.Parse(dataRow["DEPOSIT AMT"].ToString());
                            bankStatementEntity.Deposit = deposit;
                        }

                        bankStatementEntities.Add(bankStatementEntity);
                    }
                }
                return bankStatementEntities;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting bank statement entities. Exception: " +
                    ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private DataTable GetDataTableForRblFile(string bankStatementFilePath)
        {
            try
            {
                DataTable rblBankTable = new DataTable();

                string filePath = bankStatementFilePath;
                // Clipping paths are applied while PdfPig reads the drawn paths that the
                // spreadsheet extractor builds its ruling lines from.
                using (PdfDocument document = PdfDocument.Open(filePath, new ParsingOptions() { ClipPaths = true }))
                {
                    int totalPages = document.NumberOfPages;
                    for (int i = 1; i <= totalPages; i++)
                    {
                        PageArea page = ObjectExtractor.Extract(document, i);

                        // extract the table
                        IExtractionAlgorithm ea = new SpreadsheetExtractionAlgorithm();
                        var tables = ea.Extract(page);

                        for (int j = 0; j < tables.Count; j++)
                        {
                            // Page 1's first table is skipped, while on later pages table 0 is
                            // read.
                            if (i == 1 && j == 0)
                            {
                                continue;
                            }

                            // On the last page only the first kept table is read, and later tables
                            // such as summaries are ignored.
                            if (i == totalPages && j >= (i == 1 ? 2 : 1))
                            {
                                // For a single-page file this leaves only table 1. For the last
                                // page of a longer file it leaves only table 0.
                                break;
                            }

                            Table table = tables[j];

                            for (int k = 0; k < table.Rows.Count; k++)
                            {
                                var pdfRow = table.Rows[k];
                                // Row 0 of a page-1 table names the columns, one per cell, with
                                // line breaks removed.
                                if (i == 1 && k == 0)
                                {
                                    for (int column = 0; column < pdfRow.Count; column++)
                                    {
                                        var text = pdfRow[column].GetText();
                                        text = text.Replace("\r", string.Empty);
                                        text = text.Replace("\n", string.Empty);
                                        rblBankTable.Columns.Add(text);
                                    }
                                }
                                else
                                {
                                    // On later pages, row 0 of each table is skipped.
                                    if (k == 0)
                                    {
                                        continue;
                                    }

                                    DataRow dataRow = rblBankTable.NewRow();
                                    bool isInsertedRow = false;
                                    // Cells are copied by position. A row wider than the header
                                    // throws from the DataRow indexer, which the catch logs and
                                    // rethrows.
                                    for (int column = 0; column < pdfRow.Count; column++)
                                    {
                                        // A first cell that is not a date drops the whole row,
                                        // since the loop breaks before any cell is written.
                                        if (column == 0 &&
                                            !DateTime.TryParse(pdfRow[column].GetText().Replace("\r", string.Empty).Replace("\n", string.Empty),
                                                out var parsedDateTime))
                                        {
                                            break;
                                        }

                                        string text = pdfRow[column].GetText();
                                        text = text.Replace("\r", string.Empty);
                                        text = text.Replace("\n", string.Empty);

                                        

                                        dataRow[column] = text;
                                        isInsertedRow = true;
                                    }

                                    // isInsertedRow is true once any cell is written, which
                                    // happens only after the date check passes.
                                    if (isInsertedRow)
                                    {
                                        rblBankTable.Rows.Add(dataRow);
                                    }
                                }
                            }

                        }

                        
                    }
                }

                return rblBankTable;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting datatable for rbl pdf file. Exception: " +
                    ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
