/*
 * Converts a Kotak current or prepaid statement PDF into BankStatementEntity objects.
 * GetDataTableForKotakBankFile extracts ruled tables with Tabula from page 2 onward and names the
 * columns from the first row of page 2. It keeps only rows whose first cell parses as a date.
 * GetBankStatementEntities then reads that table by header name, applies the settings' date filter
 * and stores amounts as absolute values. KotakBankPdfColumn and GetColumnName map an x position to
 * a column name through the KotakBankPdfColumns list, which is read in order.
 */
using JaldeTix.Tally.Bank.Stratergy.Pdf.Interface;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Tabula;
using Tabula.Extractors;
using UglyToad.PdfPig;


namespace JaldeTix.Tally.Bank.Stratergy.Pdf
{
    /// <summary>
    /// Reads a Kotak current or prepaid statement PDF; page 1 is skipped and the header comes from
    /// the first row of page 2.
    /// </summary>
    public class KotakBankCurrentPrepaidPdfStratergy : IBankPdfStratergy
    {
        private BusinessEntity.BankStatementImportSettings BankStatementImportSettings { get; }

        private readonly log4net.ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Horizontal span of one named column, from MinX to MaxX; GetColumnName compares x only
        /// against MaxX.
        /// </summary>
        private class KotakBankPdfColumn
        {
            public string ColumnName { get; set; }
            public double MinX { get; set; }
            public double MaxX { get; set; }

            public KotakBankPdfColumn(string columnName, double minX, double maxX)
            {
                ColumnName = columnName;
                MinX = minX;
                MaxX = maxX;
            }
        }

        /// <summary>
        /// Column spans read by GetColumnName in list order, so entries must be added left to
        /// right; the list starts empty.
        /// </summary>
        private List<KotakBankPdfColumn> KotakBankPdfColumns = new List<KotakBankPdfColumn>();

        public KotakBankCurrentPrepaidPdfStratergy(BusinessEntity.BankStatementImportSettings bankStatementImportSettings)
        {
            BankStatementImportSettings = bankStatementImportSettings;
        }

        public List<BusinessEntity.BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                // A PDF with a single page gives a table with no columns and no rows, and this
                // method then returns an empty list.
                DataTable dt = GetDataTableForKotakBankFile(bankStatementFilePath);

                List<BusinessEntity.BankStatementEntity> bankStatementEntities = new List<BusinessEntity.BankStatementEntity>();
                foreach (DataRow drBankStatement in dt.Rows)
                {
                    BusinessEntity.BankStatementEntity bankStatementEntity = new BusinessEntity.BankStatementEntity();

                    // Keys are the header texts from page 2 with only line breaks removed, with no
                    // trimming, so a name such as "CHEQUE/REFERENCE#" must match exactly; a
                    // missing column makes the indexer throw ArgumentException.
                    if (string.IsNullOrWhiteSpace(drBankStatement["Date"].ToString()))
                    {
                        _logger.Info("Reach end of the kotak file for processing.");
                        break;
                    }

                    // Only rows whose first cell parsed as a date were kept while building the
                    // table, so this conversion reads already-checked text.
                    bankStatementEntity.TransactionDate = Convert.ToDateTime(drBankStatement["Date"].ToString());

                    // Rows earlier than FromDateTime are skipped unless UploadAllData is set, and
                    // the loop continues past them.
                    if (BankStatementImportSettings.UploadAllData || !(BankStatementImportSettings.FromDateTime > bankStatementEntity.TransactionDate))
                    {
                        string description = drBankStatement["TRANSACTION DETAILS"].ToString();
                        if (string.IsNullOrWhiteSpace(description))
                        {
                            description = string.Empty;
                        }
                        string instrumentNumber = drBankStatement["CHEQUE/REFERENCE#"].ToString();
                        if (string.IsNullOrWhiteSpace(instrumentNumber))
                        {
                            instrumentNumber = string.Empty;
                        }
                        bankStatementEntity.InstrumentNumber = instrumentNumber;

                        // Narration becomes "details - reference" when both are present, uses
                        // whichever one is present on its own, and stays unset when both are
                        // blank.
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

                        if (!string.IsNullOrWhiteSpace(drBankStatement["DEBIT"].ToString()))
                        {
                            // If parsing fails, withdrawal stays zero and the row is still added.
                            if (!decimal.TryParse(drBankStatement["DEBIT"].ToString(), out decimal withdrawal))
                            {
                                _logger.Warn($"Amount could not be read, so it is taken as zero. Value: {drBankStatement["DEBIT"]}");
                            }
                            // Amounts are stored as absolute values, so a debit printed with a
                            // minus sign still yields a positive withdrawal.
                            bankStatementEntity.Withdrawal = Math.Abs(withdrawal);
                        }
                        if (!string.IsNullOrWhiteSpace(drBankStatement["CREDIT"].ToString()))
                        {
                            // Credits follow the same rule: text "-1000.50" parses to -1000.50 and
                            // is stored as a deposit of 1000.50.
                            if (!decimal.TryParse(drBankStatement["CREDIT"].ToString(), out decimal deposit))
                            {
                                _logger.Warn($"Amount could not be read, so it is taken as zero. Value: {drBankStatement["CREDIT"]}");
                            }
                            bankStatementEntity.Deposit = Math.Abs(deposit);
                        }
                        // Entities are added in table order, which is page order with the skipped
                        // tables, header rows and non-date rows left out.
                        bankStatementEntities.Add(bankStatementEntity);
                    }
                }
                return bankStatementEntities;
            }
            catch (Exception ex)
            {
                // Full exception detail is logged, and the original exception is rethrown
                // unchanged.
                _logger.Error($"Exception while getting bank statement entities. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }

        private DataTable GetDataTableForKotakBankFile(string bankStatementFilePath)
        {
            try
            {
                // Columns from page 2's first row are added before any data row, because dt.NewRow
                // takes its schema from the columns present at that moment.
                DataTable dt = new DataTable();

                string path = bankStatementFilePath;
                // Path clipping is turned on because SpreadsheetExtractionAlgorithm finds cells
                // from the drawn ruling lines.
                using (PdfDocument document = PdfDocument.Open(path, new ParsingOptions() { ClipPaths = true }))
                {

                    int noOfPages = document.NumberOfPages;
                    for (int i = 1; i <= noOfPages; i++)
                    {
                        // Page 1 holds no transactions in this layout and is never extracted.
                        if (i == 1)
                            continue;

                        // Extract takes the 1-based page number, which matches i.
                        PageArea page = ObjectExtractor.Extract(document, i);

                        IExtractionAlgorithm sea = new SpreadsheetExtractionAlgorithm();
                        var tables = sea.Extract(page);

                        for (int tableIndex = 0; tableIndex < tables.Count; tableIndex++)
                        {
                            // The second table on every page is skipped; only the other tables are
                            // read as transactions.
                            if (tableIndex == 1)
                                continue;

                            Table table = tables[tableIndex];
                            for (int rowIndex = 0; rowIndex < table.Rows.Count; rowIndex++)
                            {
                                
                                // The current row's cells in left-to-right order; their count sets
                                // both the header columns and the cells copied for a data row.
                                var rows = table.Rows[rowIndex];
                                // The first row of page 2 supplies the column names; the first row
                                // of every other table is dropped as a repeated header.
                                if(i == 2 && rowIndex == 0)
                                {
                                    for (int columnIndex = 0; columnIndex < rows.Count; columnIndex++)
                                    {
                                        string columnValue = rows[columnIndex].GetText();
                                        columnValue = columnValue.Replace("\r", string.Empty);
                                        columnValue = columnValue.Replace("\n", string.Empty);
                                        dt.Columns.Add(columnValue);
                                    }
                                    continue;
                                }
                                else if(rowIndex == 0)
                                {
                                    continue;
                                }
                                else if(i == 2 && rowIndex == 1)
                                {
                                    // The second row of each table on page 2 is dropped as well,
                                    // so data rows on page 2 start at the third row.
                                    continue;
                                }

                                DataRow dataRow = dt.NewRow();
                                // Despite its name, this flag becomes true once any cell is
                                // written, and only then is the row added.
                                bool isEmptyRow = false;
                                // Cells are copied by position into the columns named from page
                                // 2's header, with line breaks removed and no trimming; a cell
                                // wrapped as "UPI" and "TRANSFER" is stored as "UPITRANSFER".
                                for (int columnIndex = 0; columnIndex < rows.Count; columnIndex++)
                                {
                                    // A first cell that is not a date ends the row before any
                                    // value is written, so that row is never added.
                                    if(columnIndex == 0 && !DateTime.TryParse(rows[columnIndex].GetText().Replace("\r", string.Empty).Replace("\n", string.Empty), out DateTime dateTime))
                                    {
                                        // TryParse here and Convert.ToDateTime in
                                        // GetBankStatementEntities both use the current culture,
                                        // so a date that passes this check later converts to the
                                        // same value.
                                        break;
                                    }

                                    string columnValue = rows[columnIndex].GetText();
                                    columnValue = columnValue.Replace("\r", string.Empty);
                                    columnValue = columnValue.Replace("\n", string.Empty);
                                    dataRow[columnIndex] = columnValue;
                                    isEmptyRow = true;
                                }
                                if (isEmptyRow)
                                {
                                    dt.Rows.Add(dataRow);
                                }
                            }
                        }
                    }
                }

                // The table holds only rows that begin with a date, taken from page 2 onward in
                // page and table order.
                return dt;
            }
            catch (Exception ex)
            {
                // Full exception detail is logged, and the original exception is rethrown with its
                // stack intact.
                _logger.Error($"Exception while getting datatable for kotak bank pdf file. Exception: {(global::Utility.ExceptionUtility.GetExceptionDetail(ex))}");
                throw;
            }
        }

        /// <summary>
        /// Returns the first column whose MaxX is at or beyond x, so the list must be ordered by
        /// position; MinX is not checked.
        /// </summary>
        private string GetColumnName(double x)
        {
            try
            {
                foreach(KotakBankPdfColumn kotakBankPdfColumn in KotakBankPdfColumns)
                {
                    // With spans ending at 100 and 250, x = 120 returns the second name, and x =
                    // 40 returns the first name even when it lies left of that column's MinX.
                    if(x <= kotakBankPdfColumn.MaxX)
                    {
                        return kotakBankPdfColumn.ColumnName;
                    }
                }
                // Any x beyond the last column's MaxX, including when the list is empty, is an
                // error and is logged before being rethrown.
                throw new Exception($"No Column Name found for position x: {x}");
            }
            catch(Exception)
            {
                // The failing x is logged, and the same exception is rethrown to the caller.
                _logger.Error($"Exception while getting column name for double x: {x}");
                throw;
            }
        }
    }
}
