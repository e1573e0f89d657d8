/*
 * Turns a Federal Bank current-account PDF statement into BankStatementEntity objects in two
 * passes. GetDataTableForFederalBankFile opens the PDF with PdfPig and runs Tabula's spreadsheet
 * extractor on every page. It copies cell text into a string DataTable whose column names come
 * from the header row on page 1. GetBankStatementEntities then walks that table and keeps rows
 * with a parseable date on or after the configured start date. For each kept row it builds the
 * narration from the particulars and cheque details and reads the amounts. Both methods log any
 * exception and rethrow it unchanged.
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
    public class FederalBankCurrentPdfStratergy : IBankPdfStratergy
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Supplies UploadAllData and FromDateTime, which decide which dated rows are imported.
        /// </summary>
        private BankStatementImportSettings BankStatementImportSettings { get; }

        public FederalBankCurrentPdfStratergy(BankStatementImportSettings bankStatementImportSettings)
        {
            BankStatementImportSettings = bankStatementImportSettings;
        }

        /// <summary>
        /// Reads the table by the exact header texts Date, Particulars, ChequeDetails, Withdrawals
        /// and Deposits, with line breaks removed. If the header differs, the DataRow indexer
        /// throws, and the catch logs and rethrows.
        /// </summary>
        public List<BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                DataTable federalBankTable = GetDataTableForFederalBankFile(bankStatementFilePath);
                List<BankStatementEntity> bankStatementEntities = new List<BankStatementEntity>();
                int rowCount = 0;
                foreach (DataRow dataRow in federalBankTable.Rows)
                {
                    // rowCount counts every table row, skipped ones included, so the number in the
                    // log and warnings matches the row's position in the table.
                    _logger.Info($"Processing row no: {++rowCount}");
                    BankStatementEntity bankStatementEntity = new BankStatementEntity();

                    if (string.IsNullOrWhiteSpace(dataRow["Date"].ToString()))
                    {
                        //Isme blank data bhi aa rha hai isliye continue rakha hu.
                        //Issue ye hai ki last entry bank ki jo hai wo misc tally me import ho rhi hai.Isliye yaha pe continue use kiya  hu.
                        //Actually isme chekc rkha hu ki jaha pe date parse ho jaye bas wahi pe kaam krna hai.Baki jaha date me string ya any other thing aa jaye wahaan pe skip kr dena hai iss row ko.
                        _logger.Info("Blank row found while processing the canara bank file.");
                        continue;
                    }

                    // A Date cell holding text such as a heading is skipped rather than ending the
                    // loop, so later dated rows are still read.
                    if (!DateTime.TryParse(dataRow["Date"].ToString(), out DateTime dtTransaction))
                    {
                        _logger.Info("Not a valid Date. Continue..");
                        continue;
                    }

                    // Convert.ToDateTime parses in the current culture just as TryParse did above,
                    // so it gives the same value and does not throw here.
                    bankStatementEntity.TransactionDate = Convert.ToDateTime(dataRow["Date"].ToString());

                    // The row is kept when UploadAllData is set or its date is not earlier than
                    // FromDateTime. With FromDateTime at midnight on the 1st, a row dated the day
                    // before is dropped and one dated the 1st is kept.
                    if (BankStatementImportSettings.UploadAllData ||
                        !(BankStatementImportSettings.FromDateTime > bankStatementEntity.TransactionDate))
                    {
                        string narration = dataRow["Particulars"].ToString();
                        if (string.IsNullOrWhiteSpace(narration))
                        {
                            narration = string.Empty;
                        }

                        string instrumentNo = dataRow["ChequeDetails"].ToString();
                        if (string.IsNullOrWhiteSpace(instrumentNo))
                        {
                            instrumentNo = string.Empty;
                        }

                        bankStatementEntity.InstrumentNumber = instrumentNo;

                        // Narration joins the two parts: "NEFT CR" with cheque "000123" gives
                        // "NEFT CR - 000123". A cheque alone gives "000123". With neither,
                        // Narration keeps whatever the entity starts with.
                        if (!string.IsNullOrWhiteSpace(narration))
                        {
                            bankStatementEntity.Narration = narration;
                        }

                        if (!string.IsNullOrWhiteSpace(instrumentNo))
                        {
                            if (!string.IsNullOrWhiteSpace(narration))
                            {
                                bankStatementEntity.Narration += " - ";
                            }

                            bankStatementEntity.Narration += instrumentNo;
                        }

                        if (!string.IsNullOrWhiteSpace(dataRow["Withdrawals"].ToString()))
                        {
                            // When TryParse fails it sets withdraw to 0, so after the warning the
                            // row is still imported with a zero withdrawal. A blank cell never
                            // reaches here and leaves Withdrawal as the entity sets it.
                            if (!decimal.TryParse(dataRow["Withdrawals"].ToString(), out var withdraw))
                            {
                                _logger.Warn($"Withdrawal amount could not be read in row no: {rowCount}. Value: {dataRow["Withdrawals"]}");
                            }
                            bankStatementEntity.Withdrawal = withdraw;
                        }

                        if (!string.IsNullOrWhiteSpace(dataRow["Deposits"].ToString()))
                        {
                            if (!decimal.TryParse(dataRow["Deposits"].ToString(), out var deposit))
                            {
                                _logger.Warn($"Deposit amount could not be read in row no: {rowCount}. Value: {dataRow["Deposits"]}");
                            }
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

        /// <summary>
        /// Builds one string-typed DataTable across all pages. Its columns are fixed from page 1's
        /// header, and each later data row is read through sourceColumnIndexes, so cells under
        /// blank header positions are ignored.
        /// </summary>
        private DataTable GetDataTableForFederalBankFile(string bankStatementFilePath)
        {
            try
            {
                DataTable federalBankTable = new DataTable();
                // sourceColumnIndexes[n] holds the Tabula column index of the nth DataTable
                // column. For header cells "Date", "", "Particulars" it holds 0 and 2, so the
                // second DataTable column reads source column 2.
                List<int> sourceColumnIndexes = new List<int>();

                string filePath = bankStatementFilePath;
                // Clipping paths are applied while PdfPig reads the page's drawn paths, which the
                // spreadsheet extractor builds its ruling lines from.
                using (PdfDocument document = PdfDocument.Open(filePath, new ParsingOptions() { ClipPaths = true }))
                {
                    int totalPages = document.NumberOfPages;
                    // PdfPig numbers pages from 1, hence the inclusive loop.
                    for (int i = 1; i <= totalPages; i++)
                    {
                        PageArea page = ObjectExtractor.Extract(document, i);

                        // extract the table
                        IExtractionAlgorithm ea = new SpreadsheetExtractionAlgorithm();
                        var tables = ea.Extract(page);

                        for (int j = 0; j < tables.Count; j++)
                        {
                            // The first table Tabula finds is skipped on every page, not just page
                            // 1.
                            if (j == 0)
                            {
                                continue;
                            }

                            Table table = tables[j];

                            for (int k = 0; k < table.Rows.Count; k++)
                            {
                                // Header row. Blank header cells are dropped, and the source
                                // position of each named column is kept for reading data cells.
                                if (i == 1 && k == 0)
                                {
                                    // Header text is read from table.Cells by column index, with
                                    // line breaks removed so that a header wrapped over two lines
                                    // still matches its one-line name.
                                    for (int column = 0; column < table.ColumnCount; column++)
                                    {
                                        var text = table.Cells[column].GetText();
                                        text = text.Replace("\r", string.Empty);
                                        text = text.Replace("\n", string.Empty);
                                        if (!string.IsNullOrWhiteSpace(text))
                                        {
                                            federalBankTable.Columns.Add(text);
                                            sourceColumnIndexes.Add(column);
                                        }
                                    }
                                }
                                else
                                {
                                    // On page 1, the two rows after the header are skipped. On
                                    // later pages every row, row 0 included, is read as data.
                                    if (i == 1 && k <= 2)
                                    {
                                        continue;
                                    }

                                    DataRow dataRow = federalBankTable.NewRow();
                                    bool isRowEmpty = true;
                                    // Loops over the DataTable's columns, not the PDF's, and reads
                                    // each from its recorded source position.
                                    for (int column = 0; column < federalBankTable.Columns.Count; column++)
                                    {
                                        string text = table.Rows[k][sourceColumnIndexes[column]].GetText();
                                        text = text.Replace("\r", string.Empty);
                                        text = text.Replace("\n", string.Empty);

                                        // A blank first cell ends the loop before anything is
                                        // written, so isRowEmpty stays true and the row is not
                                        // added.
                                        if (column == 0 && string.IsNullOrWhiteSpace(text))
                                        {
                                            break;
                                        }

                                        // A "GRAND TOTAL" first cell likewise ends the row before
                                        // any write, so the total row never enters the table.
                                        if (column == 0 && "GRAND TOTAL".Equals(text))
                                        {
                                            column += table.ColumnCount;
                                            break;
                                        }

                                        dataRow[column] = text;

                                        // isRowEmpty turns false only when some cell has non-blank
                                        // text, so a row of blank cells is never added.
                                        if (isRowEmpty && !string.IsNullOrWhiteSpace(dataRow[column].ToString()))
                                        {
                                            isRowEmpty = false;
                                        }
                                    }

                                    if (!isRowEmpty)
                                    {
                                        federalBankTable.Rows.Add(dataRow);
                                    }
                                }
                            }
                        }
                    }
                }

                return federalBankTable;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting datatable for federal bank pdf file. Exception: " +
                    ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
