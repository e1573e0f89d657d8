/*
 * Turns a statement PDF into BankStatementEntity records in two passes. GetDataTableForIciciFile
 * extracts ruled tables from every page with Tabula's SpreadsheetExtractionAlgorithm and flattens
 * them into one DataTable. It takes column names from the first cells it sees and adds each
 * following run of ColumnCount cells as a row. GetBankStatementEntities then reads that table by
 * header names such as TransactionDate and Deposit(Cr), filters rows by the import settings, and
 * builds the narration and amounts. Both methods log any exception and rethrow it.
 */
using JaldeTix.Tally.Bank.Stratergy.Pdf.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using UglyToad.PdfPig;
using Tabula.Extractors;
using log4net;
using Tabula;


namespace JaldeTix.Tally.Bank.Stratergy.Pdf
{
    public class IciciBankCaaPdfStratergy : IBankPdfStratergy
    {
        /// <summary>
        /// Read on every row to choose between importing all rows and importing only rows dated
        /// from FromDateTime on.
        /// </summary>
        private BusinessEntity.BankStatementImportSettings BankStatementImportSettings { get; }

        private readonly log4net.ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public IciciBankCaaPdfStratergy(BusinessEntity.BankStatementImportSettings bankStatementImportSettings)
        {
            BankStatementImportSettings = bankStatementImportSettings;
        }

        /// <summary>
        /// Visits rows in table order. The first row with a blank TransactionDate ends the loop
        /// with break, so no row after it is imported.
        /// </summary>
        public List<BusinessEntity.BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                DataTable dt = GetDataTableForIciciFile(bankStatementFilePath);

                List<BusinessEntity.BankStatementEntity> bankStatementEntities = new List<BusinessEntity.BankStatementEntity>();
                foreach (DataRow drBankStatement in dt.Rows)
                {
                    BusinessEntity.BankStatementEntity bankStatementEntity = new BusinessEntity.BankStatementEntity();

                    if (string.IsNullOrWhiteSpace(drBankStatement["TransactionDate"].ToString()))
                    {
                        _logger.Info("Reach end of the icici file for processing.");
                        break;
                    }

                    // A blank date is handled above, but text that is not a date makes
                    // Convert.ToDateTime throw a FormatException. The catch below logs and
                    // rethrows it, which fails the whole import.
                    bankStatementEntity.TransactionDate = Convert.ToDateTime(drBankStatement["TransactionDate"].ToString());

                    // Rows dated before FromDateTime are dropped unless UploadAllData is set, and
                    // a row at exactly FromDateTime is kept.
                    if (BankStatementImportSettings.UploadAllData || !(BankStatementImportSettings.FromDateTime > bankStatementEntity.TransactionDate))
                    {
                        string description = drBankStatement["TransactionRemarks"].ToString();
                        if (string.IsNullOrWhiteSpace(description))
                        {
                            description = string.Empty;
                        }
                        // This name has to match the header text exactly as it stands after CR and
                        // LF are removed, including the two spaces.
                        string instrumentNumber = drBankStatement["Chequeno/  RefNo"].ToString();
                        if (string.IsNullOrWhiteSpace(instrumentNumber))
                        {
                            instrumentNumber = string.Empty;
                        }
                        bankStatementEntity.InstrumentNumber = instrumentNumber;

                        // Narration becomes "description - reference" when both are present and
                        // either one alone otherwise. It stays unassigned when both are blank.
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

                        // A blank amount leaves the property unassigned. Text that cannot be
                        // parsed becomes zero, TryParse's default out value, and a warning is
                        // logged.
                        if (!string.IsNullOrWhiteSpace(drBankStatement["Withdrawl(Dr)"].ToString()))
                        {
                            if (!decimal.TryParse(drBankStatement["Withdrawl(Dr)"].ToString(), out decimal withdrawal))
                            {
                                _logger.Warn($"Amount could not be read, so it is taken as zero. Value: {drBankStatement["Withdrawl(Dr)"]}");
                            }
                            bankStatementEntity.Withdrawal = withdrawal;
                        }
                        if (!string.IsNullOrWhiteSpace(drBankStatement["Deposit(Cr)"].ToString()))
                        {
                            if (!decimal.TryParse(drBankStatement["Deposit(Cr)"].ToString(), out decimal deposit))
                            {
                                _logger.Warn($"Amount could not be read, so it is taken as zero. Value: {drBankStatement["Deposit(Cr)"]}");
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
                _logger.Error($"Exception while getting bank statement entities. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }

        /// <summary>
        /// Builds one DataTable across all pages and tables. Because dt is shared, the header taken
        /// from the first table stays in place and every later table only adds rows under it.
        /// </summary>
        private DataTable GetDataTableForIciciFile(string bankStatementFilePath)
        {
            try
            {
                DataTable dt = new DataTable();

                string path = bankStatementFilePath;
                using (PdfDocument document = PdfDocument.Open(path, new ParsingOptions() { ClipPaths = true }))
                {

                    int noOfPages = document.NumberOfPages;
                    for (int i = 1; i <= noOfPages; i++)
                    {
                        PageArea page = ObjectExtractor.Extract(document, i);

                        IExtractionAlgorithm sea = new SpreadsheetExtractionAlgorithm();
                        foreach (Table table in sea.Extract(page))
                        {
                            for (int cellIndex = 0; cellIndex < table.Cells.Count; cellIndex++)
                            {
                                // While dt has fewer columns than the table, each cell's text
                                // becomes a column name, so with seven columns, cells 0 to 6 of
                                // the first table form the header. DataColumnCollection.Add gives
                                // an empty name a default one and throws on a repeated name, which
                                // the catch below then logs and rethrows.
                                if (dt.Columns.Count < table.ColumnCount)
                                {
                                    string columnName = table.Cells[cellIndex].GetText();
                                    // CR and LF are removed rather than replaced with spaces, so a
                                    // header wrapped over two lines, such as
                                    // "Transaction\r\nDate", joins into "TransactionDate", the
                                    // name looked up later.
                                    columnName = columnName.Replace("\r", string.Empty);
                                    columnName = columnName.Replace("\n", string.Empty);
                                    dt.Columns.Add(columnName);
                                }
                                else
                                {
                                    DataRow dataRow = dt.NewRow();
                                    bool isEmptyRow = true;
                                    // Reads ColumnCount consecutive cells as one row and advances
                                    // cellIndex once per cell.
                                    for (int columnIndex = 0; columnIndex < table.ColumnCount; columnIndex++)
                                    {
                                        string columnValue = table.Cells[cellIndex].GetText();
                                        columnValue = columnValue.Replace("\r", string.Empty);
                                        columnValue = columnValue.Replace("\n", string.Empty);
                                        // A row whose first cell reads TxnDate is skipped whole,
                                        // because cellIndex jumps ahead by ColumnCount before the
                                        // break.
                                        if (columnIndex == 0 && "TxnDate".Equals(columnValue))
                                        {
                                            cellIndex += table.ColumnCount;
                                            break;
                                        }
                                        dataRow[columnIndex] = columnValue;
                                        if (isEmptyRow && !string.IsNullOrWhiteSpace(dataRow[columnIndex].ToString()))
                                        {
                                            isEmptyRow = false;
                                        }
                                        cellIndex++;
                                    }
                                    // Steps back one because the outer for loop adds one. With
                                    // seven columns, a row that starts at cell 7 leaves cellIndex
                                    // at 14 after the inner loop, 13 here, and 14 on the next
                                    // outer pass, which is the first cell of the next row. The
                                    // TxnDate skip lands at the same place.
                                    cellIndex--;
                                    // Rows whose cells are all blank are dropped. A skipped
                                    // TxnDate row is dropped this way too, since it broke out
                                    // before filling any cell and isEmptyRow is still true.
                                    if (!isEmptyRow)
                                    {
                                        dt.Rows.Add(dataRow);
                                    }
                                }
                            }
                        }
                    }
                }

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
