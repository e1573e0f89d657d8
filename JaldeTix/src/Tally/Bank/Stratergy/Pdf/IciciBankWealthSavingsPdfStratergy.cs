/*
 * Turns an ICICI wealth savings statement PDF into BankStatementEntity objects in two stages.
 * GetDataTableForIciciFile opens the PDF with PdfPig, runs Tabula's ruling-line
 * SpreadsheetExtractionAlgorithm on each page, and flattens every table row into one DataTable.
 * That table's column names are cleaned from the first non-blank row seen on page 1.
 * GetBankStatementEntities then walks the table in order, reads cells by those cleaned header
 * names, and builds one entity for each row that passes the date filter. The constructor's
 * settings supply the UploadAllData flag and the FromDateTime cut-off, and both stages log and
 * rethrow any exception.
 */
using JaldeTix.Tally.Bank.Stratergy.Pdf.Interface;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using Tabula;
using Tabula.Extractors;
using UglyToad.PdfPig;


namespace JaldeTix.Tally.Bank.Stratergy.Pdf
{
    /// <summary>
    /// Reads an ICICI wealth savings statement PDF row by row from ruled tables, taking the header
    /// only from page 1.
    /// </summary>
    public class IciciBankWealthSavingsPdfStratergy : IBankPdfStratergy
    {
        /// <summary>
        /// Import options supplied at construction; only UploadAllData and FromDateTime are read,
        /// both in GetBankStatementEntities.
        /// </summary>
        private BusinessEntity.BankStatementImportSettings BankStatementImportSettings { get; }

        private readonly log4net.ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public IciciBankWealthSavingsPdfStratergy(BusinessEntity.BankStatementImportSettings bankStatementImportSettings)
        {
            BankStatementImportSettings = bankStatementImportSettings;
        }

        public List<BusinessEntity.BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                // The whole PDF is parsed into this table before any entity is built, so a failure
                // while reading any page aborts the import and returns no entities.
                DataTable dt = GetDataTableForIciciFile(bankStatementFilePath);

                List<BusinessEntity.BankStatementEntity> bankStatementEntities = new List<BusinessEntity.BankStatementEntity>();
                // Rows are read in page order. Each key used below must equal a page-1 header
                // after line breaks, parentheses and outer spaces have been removed; otherwise the
                // DataRow indexer throws ArgumentException.
                foreach (DataRow drBankStatement in dt.Rows)
                {
                    BusinessEntity.BankStatementEntity bankStatementEntity = new BusinessEntity.BankStatementEntity();

                    // A blank Transaction Date stops processing at that row.
                    if (string.IsNullOrWhiteSpace(drBankStatement["Transaction Date"].ToString()))
                    {
                        _logger.Info("Reach end of the icici file for processing.");
                        break;
                    }

                    // The en-IN culture reads numeric dates day before month whatever the
                    // machine's culture is. Text that is not a date throws FormatException and
                    // aborts the whole import.
                    bankStatementEntity.TransactionDate = Convert.ToDateTime(drBankStatement["Transaction Date"].ToString(), CultureInfo.GetCultureInfo("en-IN"));

                    // A row is kept when UploadAllData is set or its date is not earlier than
                    // FromDateTime; earlier rows are skipped but the loop goes on.
                    if (BankStatementImportSettings.UploadAllData || !(BankStatementImportSettings.FromDateTime > bankStatementEntity.TransactionDate))
                    {
                        string description = drBankStatement["Transaction Remarks"].ToString();
                        if (string.IsNullOrWhiteSpace(description))
                        {
                            description = string.Empty;
                        }
                        string instrumentNumber = drBankStatement["Cheque Number"].ToString();
                        if (string.IsNullOrWhiteSpace(instrumentNumber))
                        {
                            instrumentNumber = string.Empty;
                        }
                        bankStatementEntity.InstrumentNumber = instrumentNumber;

                        // Narration joins remarks and cheque number, so remarks "NEFT" with cheque
                        // "123" give "NEFT - 123". With only the cheque it is "123", and with both
                        // blank it stays unset.
                        if (!string.IsNullOrWhiteSpace(description))
                        {
                            bankStatementEntity.Narration = description;
                        }
                        if (!string.IsNullOrWhiteSpace(instrumentNumber))
                        {
                            if (!string.IsNullOrWhiteSpace(description))
                            {
                                bankStatementEntity.Narration += " - ";
                            }
                            bankStatementEntity.Narration += instrumentNumber;
                        }

                        if (!string.IsNullOrWhiteSpace(drBankStatement["Withdrawal Amount"].ToString()))
                        {
                            // TryParse uses the current culture and leaves withdrawal at zero on
                            // failure, so the entity is still added with a zero amount after the
                            // warning.
                            if (!decimal.TryParse(drBankStatement["Withdrawal Amount"].ToString(), out decimal withdrawal))
                            {
                                _logger.Warn($"Amount could not be read, so it is taken as zero. Value: {drBankStatement["Withdrawal Amount"]}");
                            }
                            bankStatementEntity.Withdrawal = withdrawal;
                        }
                        // A blank deposit cell leaves Deposit at its default, and a parsed amount
                        // keeps whatever sign its text carries.
                        if (!string.IsNullOrWhiteSpace(drBankStatement["Deposit Amount"].ToString()))
                        {
                            if (!decimal.TryParse(drBankStatement["Deposit Amount"].ToString(), out decimal deposit))
                            {
                                _logger.Warn($"Amount could not be read, so it is taken as zero. Value: {drBankStatement["Deposit Amount"]}");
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
                // Full exception detail is logged, and the original exception is rethrown with its
                // stack intact.
                _logger.Error($"Exception while getting bank statement entities. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }

        /// <summary>
        /// Returns a single table whose columns come from the first non-blank row on page 1 and
        /// whose rows come from every page.
        /// </summary>
        private DataTable GetDataTableForIciciFile(string bankStatementFilePath)
        {
            try
            {
                // One table is shared across all pages: its columns come from page 1 once, and
                // data rows from every page are appended to it.
                DataTable dt = new DataTable();

                string path = bankStatementFilePath;
                // Path clipping is turned on while parsing because SpreadsheetExtractionAlgorithm
                // finds cells from the drawn ruling lines.
                using (PdfDocument document = PdfDocument.Open(path, new ParsingOptions() { ClipPaths = true }))
                {


                    int noOfPages = document.NumberOfPages;
                    // PdfPig numbers pages from 1, so i runs up to NumberOfPages inclusive, and i
                    // == 1 below means the first page.
                    for (int i = 1; i <= noOfPages; i++)
                    {
                        PageArea page = ObjectExtractor.Extract(document, i);


                        // Cells are built from ruling lines, so a page without ruled tables yields
                        // no tables and adds nothing.
                        IExtractionAlgorithm sea = new SpreadsheetExtractionAlgorithm();
                        var tables = sea.Extract(page);

                        for (int tableIndex = 0; tableIndex < tables.Count; tableIndex++)
                        {
                            Table table = tables[tableIndex];
                            for (int rowIndex = 0; rowIndex < table.Rows.Count; rowIndex++)
                            {
                                // Rows with a blank first cell are skipped entirely, so wrapped
                                // continuation lines are lost, not merged into the row above.
                                if (!string.IsNullOrWhiteSpace(table.Rows[rowIndex][0].GetText()))
                                {
                                    // Headers are taken only on page 1; on later pages a repeated
                                    // header row is recognised by its first cell and skipped.
                                    if (i == 1 && dt.Columns.Count < table.ColumnCount)
                                    {
                                        // Once dt has as many columns as this table, later rows
                                        // fall through to the data branch. A header cell repeated
                                        // after cleaning makes Columns.Add throw
                                        // DuplicateNameException.
                                        for (int columnIndex = 0; columnIndex < table.ColumnCount; columnIndex++)
                                        {
                                            string columnValue = table.Rows[rowIndex][columnIndex].GetText();
                                            columnValue =  columnValue.Replace("\r", string.Empty);
                                            columnValue =columnValue.Replace("\n", string.Empty);
                                            // Parentheses and padding are removed so that headers
                                            // like "Withdrawal Amount (INR )" become the keys
                                            // looked up above, such as "Withdrawal Amount".
                                            columnValue =columnValue.Replace("(", string.Empty);
                                            columnValue =columnValue.Replace(")", string.Empty);
                                            columnValue = columnValue.Trim();
                                            // Columns are added in cell order, and data rows later
                                            // fill them by position, not by name.
                                            dt.Columns.Add(columnValue);
                                        }
                                    }
                                    else if (dt.Columns.Count == 0 || table.Rows[rowIndex][0].GetText().Replace("\r", string.Empty).Replace("\n", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty).Trim() != dt.Columns[0].ColumnName)
                                    {
                                        // Reaching here needs columns to exist already. If page 1
                                        // gave no header, dt has no columns, the loop below writes
                                        // nothing, and every row is dropped.
                                        DataRow dataRow = dt.NewRow();
                                        bool isEmptyRow = true;
                                        // Columns are indexed by position; cells beyond the
                                        // columns of page 1's header are ignored.
                                        for (int columnIndex = 0; columnIndex < table.ColumnCount && columnIndex < dt.Columns.Count; columnIndex++)
                                        {
                                            string columnValue = table.Rows[rowIndex][columnIndex].GetText();
                                            columnValue = columnValue.Replace("\r", string.Empty);
                                            columnValue = columnValue.Replace("\n", string.Empty);
                                            // Data cells keep their parentheses and spaces; only
                                            // line breaks are removed, so a cell wrapped as "ABC"
                                            // and "DEF" is stored as "ABCDEF".
                                            dataRow[columnIndex] = columnValue;
                                            if (isEmptyRow && !string.IsNullOrWhiteSpace(dataRow[columnIndex].ToString()))
                                            {
                                                isEmptyRow = false;
                                            }
                                        }

                                        // A row is added only when at least one of its cells is
                                        // not blank.
                                        if (!isEmptyRow)
                                        {
                                            dt.Rows.Add(dataRow);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The returned table may have no rows, and then GetBankStatementEntities returns
                // an empty list.
                return dt;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting datatable for icici pdf file. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }
    }
}
