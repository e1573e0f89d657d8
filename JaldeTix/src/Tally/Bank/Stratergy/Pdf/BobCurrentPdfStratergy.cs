/*
 * Maps rows of a statement table, addressed by the headers DATE, NARRATION, CHQ.NO., WITHDRAWAL
 * (DR) and DEPOSIT (CR), into BankStatementEntity objects in row order. GetBankStatementEntities
 * asks GetDataTableForBobFile for the table; that method opens the PDF with PdfPig and runs
 * Tabula's spreadsheet extraction on the first page. The row loop stops at the first blank DATE,
 * passes over rows whose DATE does not parse, and drops rows dated before FromDateTime unless
 * UploadAllData is set. Exceptions are logged with their details and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Reflection;

using JaldeTix.Tally.Bank.Stratergy.Pdf.Interface;

using log4net;

using Tabula;
using Tabula.Extractors;

using UglyToad.PdfPig;

using Utility;

using BusinessEntity;

namespace JaldeTix.Tally.Bank.Stratergy.Pdf
{
    public class BobCurrentPdfStratergy : IBankPdfStratergy
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Only read inside the row loop, where it decides which dated rows are kept.
        /// </summary>
        private BankStatementImportSettings BankStatementImportSettings { get; }

        public BobCurrentPdfStratergy(BankStatementImportSettings bankStatementImportSettings)
        {
            this.BankStatementImportSettings = bankStatementImportSettings;
        }

        /// <summary>
        /// Builds a new list on each call; entities appear in the same order as the DataTable rows.
        /// </summary>
        public List<BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                var dataTable = this.GetDataTableForBobFile(bankStatementFilePath);

                List<BankStatementEntity> bankStatementEntities = new List<BankStatementEntity>();

                foreach (DataRow row in dataTable.Rows)
                {
                    BankStatementEntity bankStatementEntity = new BankStatementEntity();

                    // Everything after the first row with a blank DATE is ignored, even rows that
                    // carry dates further down.
                    if(string.IsNullOrWhiteSpace(row["DATE"].ToString()))
                    {
                        this._logger.Info("Reach end of the bob file for processing.");
                        break;
                    }

                    // Rows whose DATE text is not a date, such as a repeated header, are passed
                    // over without a log entry. The second parse below uses the same culture, so
                    // it reads the same text without failing.
                    if (DateTime.TryParse(row["DATE"].ToString(), out DateTime tranDate))
                    {
                        bankStatementEntity.TransactionDate = Convert.ToDateTime(row["DATE"].ToString());

                        // Kept when UploadAllData is set or the date is not earlier than
                        // FromDateTime, so a row dated exactly at FromDateTime is imported.
                        if (this.BankStatementImportSettings.UploadAllData || !(this.BankStatementImportSettings.FromDateTime > bankStatementEntity.TransactionDate))
                        {
                            var description = row["NARRATION"].ToString();

                            if (string.IsNullOrWhiteSpace(description))
                            {
                                description = string.Empty;
                            }

                            var chequeNumber = row["CHQ.NO."].ToString();

                            if (string.IsNullOrWhiteSpace(chequeNumber))
                            {
                                chequeNumber = string.Empty;
                            }

                            // Always assigned, as empty text when the cell is blank.
                            bankStatementEntity.InstrumentNumber = chequeNumber;

                            if (!string.IsNullOrWhiteSpace(description))
                            {
                                bankStatementEntity.Narration = description;
                            }

                            // "RTGS XYZ" with cheque "000123" gives "RTGS XYZ - 000123"; with no
                            // description only "000123" is stored, and with neither, Narration
                            // stays unset.
                            if (!string.IsNullOrWhiteSpace(chequeNumber))
                            {
                                if (!string.IsNullOrWhiteSpace(description))
                                {
                                    bankStatementEntity.Narration += " - ";
                                }
                                bankStatementEntity.Narration += chequeNumber;
                            }

                            // Convert.ToDecimal parses with the current culture and throws
                            // FormatException on text it cannot read, which ends the import; a
                            // blank cell leaves the amount unset.
                            if (!string.IsNullOrWhiteSpace(row["WITHDRAWAL (DR)"].ToString()))
                            {
                                bankStatementEntity.Withdrawal = Convert.ToDecimal(row["WITHDRAWAL (DR)"].ToString());
                            }

                            if (!string.IsNullOrWhiteSpace(row["DEPOSIT (CR)"].ToString()))
                            {
                                bankStatementEntity.Deposit = Convert.ToDecimal(row["DEPOSIT (CR)"].ToString());
                            }

                            bankStatementEntities.Add(bankStatementEntity);
                        }
                    }
                }

                return bankStatementEntities;
            }
            catch (Exception exception)
            {
                // Logs the full exception detail, then rethrows with the original stack trace, so
                // the caller sees the failure and gets no partial list.
                this._logger.Error($"Exception while getting bank statement entities. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw;
            }
        }

        static void ExtractTableFromPdf(string pdfPath, string jarPath, string outputPath)
        {
            try
            {
                // Set up the process start info
                var startInfo = new ProcessStartInfo
                {
                    FileName = "java",
                    Arguments = $"-jar \"{jarPath}\" -f CSV -o \"{outputPath}\" -p all \"{pdfPath}\"",
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                };

                // Start the process
                using (var process = new Process())
                {
                    process.StartInfo = startInfo;
                    process.Start();

                    // Read the output and error streams
                    string output = process.StandardOutput.ReadToEnd();
                    string error = process.StandardError.ReadToEnd();

                    // Wait for the process to exit
                    process.WaitForExit();

                    // Check if there were any errors
                    if (process.ExitCode == 0)
                    {
                        Console.WriteLine("Table extracted successfully.");
                    }
                    else
                    {
                        Console.WriteLine("Error occurred:");
                        Console.WriteLine(error);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("An exception occurred:");
                Console.WriteLine(ex.Message);
            }
        }

        private DataTable GetDataTableForBobFile(string bankStatementFilePath)
        {
            try
            {
                DataTable dataTable = new DataTable();

                string pdf = bankStatementFilePath;
                using (var document = PdfDocument.Open(pdf, new ParsingOptions() { ClipPaths = true }))
                {

                    var page = Tabula.ObjectExtractor.Extract(document, 1);

                    IExtractionAlgorithm extractor = new SpreadsheetExtractionAlgorithm();

                    var tables = extractor.Extract(page);
                }

                return dataTable;
            }
            catch (Exception exception)
            {
                this._logger.Error($"Exception while getting datatable for bob pdf file. Exception: {ExceptionUtility.GetExceptionDetail(exception)}");
                throw;
            }
        }
    }
}
