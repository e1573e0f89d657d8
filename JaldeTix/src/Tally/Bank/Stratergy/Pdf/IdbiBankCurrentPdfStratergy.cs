/*
 * Turns an IDBI Bank current-account PDF statement into BankStatementEntity objects.
 * GetDataTableForIdbiFile detects table regions with Tabula's Nurminen detector and extracts them
 * with the basic extractor. From the page-1 header it builds a string DataTable, and it joins
 * wrapped particulars onto the previous row. For four- and five-column tables the amounts are not
 * copied. Instead SetAmount derives each withdrawal or deposit from the change between the
 * previous and current closing balances, with lastPdfRow carrying the previous balance from row to
 * row and across pages. GetBankStatementEntities then filters by date and maps the columns to
 * entities.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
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
    public class IdbiBankCurrentPdfStratergy : IBankPdfStratergy
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Supplies UploadAllData and FromDateTime for the date filter.
        /// </summary>
        private BankStatementImportSettings BankStatementImportSettings { get; }

        public IdbiBankCurrentPdfStratergy(BankStatementImportSettings bankStatementImportSettings)
        {
            BankStatementImportSettings = bankStatementImportSettings;
        }

        /// <summary>
        /// Reads the columns Date, Particulars, Chq. no, Withdrawals and Deposits by name. The last
        /// two come either from a six-column header or from SetAmount inserting them.
        /// </summary>
        public List<BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                DataTable axisBankTable = GetDataTableForIdbiFile(bankStatementFilePath);
                List<BankStatementEntity> bankStatementEntities = new List<BankStatementEntity>();

                foreach (DataRow dataRow in axisBankTable.Rows)
                {
                    BankStatementEntity bankStatementEntity = new BankStatementEntity();

                    // The first row with a blank Date stops the loop, and rows after it are not
                    // imported.
                    if (string.IsNullOrWhiteSpace(dataRow["Date"].ToString()))
                    {
                        _logger.Info("Reach end of the icici file for processing.");
                        break;
                    }

                    // Rows enter the table only after their date text passed DateTime.TryParse in
                    // the same current culture, so this conversion succeeds for them.
                    bankStatementEntity.TransactionDate = Convert.ToDateTime(dataRow["Date"].ToString());

                    // Kept when UploadAllData is set or the date is on or after FromDateTime.
                    if (BankStatementImportSettings.UploadAllData ||
                        !(BankStatementImportSettings.FromDateTime > bankStatementEntity.TransactionDate))
                    {
                        string narration = dataRow["Particulars"].ToString();
                        if (string.IsNullOrWhiteSpace(narration))
                        {
                            narration = string.Empty;
                        }

                        string instrumentNo = dataRow["Chq. no"].ToString();
                        if (string.IsNullOrWhiteSpace(instrumentNo))
                        {
                            instrumentNo = string.Empty;
                        }

                        bankStatementEntity.InstrumentNumber = instrumentNo;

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

                        // For rows whose amounts SetAmount derived, only one of Withdrawals and
                        // Deposits is set, so the other reads as empty and is skipped. A failed
                        // TryParse leaves 0.
                        if (!string.IsNullOrWhiteSpace(dataRow["Withdrawals"].ToString()))
                        {
                            if (!decimal.TryParse(dataRow["Withdrawals"].ToString(), out var withdraw))
                            {
                                _logger.Warn($"Amount could not be read, so it is taken as zero. Value: {dataRow["Withdrawals"]}");
                            }
                            bankStatementEntity.Withdrawal = withdraw;
                        }

                        if (!string.IsNullOrWhiteSpace(dataRow["Deposits"].ToString()))
                        {
                            if (!decimal.TryParse(dataRow["Deposits"].ToString(), out var deposit))
                            {
                                _logger.Warn($"Amount could not be read, so it is taken as zero. Value: {dataRow["Deposits"]}");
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
        /// Builds the DataTable across all pages. lastPdfRow holds the most recent dated PDF row
        /// and is seeded with the opening-balance row on page 1, so SetAmount can compare balances
        /// even when consecutive transactions fall on different pages.
        /// </summary>
        private DataTable GetDataTableForIdbiFile(string bankStatementFilePath)
        {
            try
            {
                DataTable idbiBankTable = new DataTable();


                string filePath = bankStatementFilePath;
                // Clipping is off here. The basic extractor works from text positions rather than
                // ruling lines.
                using (PdfDocument document = PdfDocument.Open(filePath, new ParsingOptions() { ClipPaths = false }))
                {
                    int totalPages = document.NumberOfPages;

                    IReadOnlyList<Cell> lastPdfRow = null;

                    for (int i = 1; i <= totalPages; i++)
                    {
                        _logger.Info($"Page Number: {i}");
                        PageArea page = ObjectExtractor.Extract(document, i);

                        // detect canidate table zones
                        IDetectionAlgorithm detector = new SimpleNurminenDetectionAlgorithm();

                        // Regions are candidate table rectangles. On a page where none are
                        // detected nothing is extracted, middle pages included.
                        var regions = detector.Detect(page);

                        // extract the table
                        IExtractionAlgorithm ea = new BasicExtractionAlgorithm();

                        IReadOnlyList<Table> extractedTables = new List<Table>();

                        for (int j = 0; j < regions.Count; j++)
                        {
                            TableRectangle region = regions[j];
                            // First and last pages are read by detected region. Middle pages are
                            // read as the whole page, once, however many regions are detected.
                            if (i == 1 || i == totalPages)
                            {
                                extractedTables = ea.Extract(page.GetArea(region.BoundingBox));
                            }
                            else if (j == 0)
                            {
                                // The whole page is extracted once, at j == 0, and the loop breaks
                                // at j == 1.
                                extractedTables = ea.Extract(page.GetArea(page.BoundingBox));
                            }
                            else
                            {
                                break;
                            }

                            for(int l =0; l < extractedTables.Count; l++ )
                            {
                                Table table = extractedTables[l];

                                // Tables narrower than four columns are skipped. The width of each
                                // table kept decides below how amounts are filled: six are copied,
                                // four or five are derived.
                                if (table.ColumnCount < 4)
                                {
                                    continue;
                                }

                                // Copied to a list so rows can be removed without touching
                                // Tabula's table.
                                List < IReadOnlyList<Cell>> pdfRows = table.Rows.ToList();

                                // On page 1 row 1, the opening balance, seeds lastPdfRow and is
                                // removed as non-transaction content.
                                if (i == 1 && pdfRows.Count > 1)
                                {
                                    lastPdfRow = pdfRows[1];
                                    pdfRows.RemoveAt(1);
                                }

                                // On every page after the first, the table's last row is dropped
                                // before reading.
                                if (i > 1 && pdfRows.Count > 1)
                                {
                                    pdfRows.RemoveAt(pdfRows.Count - 1);
                                }

                                for (int k = 0; k < pdfRows.Count; k++)
                                {
                                    _logger.Info($"Row number: {k}");
                                    var pdfRow = pdfRows[k];
                                    // Page 1 row 0 defines the columns. "Date" and "Particulars"
                                    // must appear exactly there, because they are assigned by
                                    // name. Only the first such table names them.
                                    if (i == 1 && k == 0)
                                    {
                                        // A second qualifying table on page 1 keeps the columns
                                        // already made and skips its own header row.
                                        if (idbiBankTable.Columns.Count > 0)
                                        {
                                            continue;
                                        }

                                        for (int column = 0; column < table.ColumnCount; column++)
                                        {
                                            var text = pdfRow[column].GetText();
                                            text = text.Replace("\r", string.Empty);
                                            text = text.Replace("\n", string.Empty);
                                            // Tabula leaves a trailing space on each header cell but the last, as in "Date ".
                                            text = text.Trim();
                                            idbiBankTable.Columns.Add(text);
                                        }
                                    }
                                    else
                                    {
                                        //Is check ko extra check lagana hai kai idbi ka pdf tabula me cell ke extra value aa jaa rhi hai.
                                        //Jo kisi ek cell se atach hojati hai but wo cell meri requirement ke hisab se important nai hai.
                                        DataRow dataRow = idbiBankTable.NewRow();
                                        // A row whose first cell is not a date is treated as a
                                        // wrapped line. Its second cell is appended to the
                                        // Particulars of the last added row, and the row itself is
                                        // not added.
                                        if (!DateTime.TryParse(pdfRows[k][0].GetText().Replace("\r", string.Empty).Replace("\n", string.Empty),
                                                out var parsedDateTime))
                                        {
                                            //P.S. ye else mu aayega bhale hi but Continue nai hu kyuki isko hum bank import krte hi Date aur Amount ki condition lga ke remove krte hi hai.
                                            if (idbiBankTable.Rows.Count > 0)
                                            {
                                                string text = pdfRows[k][1].GetText();
                                                text = text.Replace("\r", string.Empty);
                                                text = text.Replace("\n", string.Empty);

                                                DataRow lastDataRow = idbiBankTable.Rows[idbiBankTable.Rows.Count - 1];

                                                // Text is joined with no separator, so "NEFT/ABC"
                                                // followed by "XYZ" becomes "NEFT/ABCXYZ". Before
                                                // any row exists, such a line is dropped.
                                                lastDataRow["Particulars"] = $"{lastDataRow["Particulars"]}{text}";
                                            }
                                        }
                                        else
                                        {
                                            dataRow["Date"] = pdfRows[k][0].GetText().Replace("\r", string.Empty).Replace("\n", string.Empty);
                                            dataRow["Particulars"] = pdfRows[k][1].GetText().Replace("\r", string.Empty).Replace("\n", string.Empty);

                                            // With six columns, cells 2 to 5 are copied as is,
                                            // which assumes the header order matches. With four or
                                            // five columns, the cheque number in cell 2 is copied and
                                            // the amounts are derived.
                                            if (table.ColumnCount == 6)
                                            {
                                                dataRow[2] = pdfRows[k][2].GetText().Replace("\r", string.Empty).Replace("\n", string.Empty);
                                                dataRow[3] =
                                                    pdfRows[k][3].GetText().Replace("\r", string.Empty).Replace("\n", string.Empty);
                                                dataRow[4] =
                                                    pdfRows[k][4].GetText().Replace("\r", string.Empty).Replace("\n", string.Empty);
                                                dataRow[5] =
                                                    pdfRows[k][5].GetText().Replace("\r", string.Empty).Replace("\n", string.Empty);
                                            }
                                            else if (table.ColumnCount == 4 || table.ColumnCount == 5)
                                            {
                                                dataRow[2] = pdfRows[k][2].GetText().Replace("\r", string.Empty).Replace("\n", string.Empty);
                                                // SetAmount runs before this row is stored and
                                                // before lastPdfRow moves to it, so it compares this
                                                // row's balance with the previous dated row's.
                                                SetAmount(idbiBankTable, table, pdfRows[k], lastPdfRow, dataRow);
                                            }
                                            
                                            // Updated only for dated rows, so wrapped lines never
                                            // become the previous balance.
                                            lastPdfRow = pdfRows[k];
                                            idbiBankTable.Rows.Add(dataRow);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                return idbiBankTable;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting datatable for idbi pdf file. Exception: " +
                    ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Writes withdrawal to the "Withdrawals" column, deposit to "Deposits" and balance to the
        /// last column from two closing balances. For example, a previous balance of 1000 Cr and
        /// a current balance of 800 Cr give a withdrawal of 200; 1000 Dr then 1200 Dr also gives
        /// a withdrawal of 200.
        /// When the Cr/Dr side changes between rows, the amount is the sum of the two balances:
        /// 100 Cr then 50 Dr gives a withdrawal of 150.
        /// </summary>
        private void SetAmount(DataTable idbiDataTable, Table pdfTable, IReadOnlyList<Cell> pdfRow, IReadOnlyList<Cell> lastPdfRow, DataRow newDataRow)
        {
            try
            {
                // The balance strings come from Cell.ToString(). A trailing " Cr" or " Dr" marks
                // the side and is removed before parsing. Text that TryParse rejects becomes 0,
                // while thousands separators of the current culture are accepted, so "1,000.00"
                // gives 1000 under comma grouping.
                var previousBalance = lastPdfRow[lastPdfRow.Count - 1].ToString();
                bool isPreviousClosingDebit = IsDebitTransaction(previousBalance);
                previousBalance = previousBalance.Replace(" Cr", string.Empty);
                previousBalance = previousBalance.Replace(" Dr", string.Empty);
                decimal.TryParse(previousBalance, out var previousClosingBalance);

                // The current balance is read at ColumnCount - 1 of this table, while the previous
                // one uses that row's own last cell.
                var closingBalance = pdfRow[pdfTable.ColumnCount - 1].ToString();
                bool isCurrentClosingDebit = IsDebitTransaction(closingBalance);
                closingBalance = closingBalance.Replace(" Cr", string.Empty);
                closingBalance = closingBalance.Replace(" Dr", string.Empty);
                decimal.TryParse(closingBalance, out var currentClosingBalance);

                // A header without the debit and credit columns gets them just before its last
                // (balance) column.
                if (!idbiDataTable.Columns.Contains("Withdrawals"))
                {
                    // Add appends at the end and SetOrdinal moves the column one place before the
                    // balance. From Date, Particulars, Chq. no and a balance column, Withdrawals
                    // goes to index 3, then Deposits to index 4, giving ..., Withdrawals,
                    // Deposits, balance. Only the first call adds them.
                    idbiDataTable.Columns.Add("Withdrawals").SetOrdinal(idbiDataTable.Columns.Count - 2);
                }
                if (!idbiDataTable.Columns.Contains("Deposits"))
                {
                    idbiDataTable.Columns.Add("Deposits").SetOrdinal(idbiDataTable.Columns.Count - 2);
                }

                // Both balances in credit: a fall is a withdrawal, otherwise a deposit. An
                // unchanged balance, such as 500 Cr then 500 Cr, writes a deposit of 0.
                if (!isPreviousClosingDebit && !isCurrentClosingDebit)
                {
                    if (previousClosingBalance > currentClosingBalance)
                    {
                        newDataRow["Withdrawals"] = previousClosingBalance - currentClosingBalance;
                    }
                    else
                    {
                        newDataRow["Deposits"] = currentClosingBalance - previousClosingBalance;
                    }
                    // The last column receives the parsed number without its Cr or Dr suffix.
                    newDataRow[idbiDataTable.Columns.Count - 1] = currentClosingBalance;
                }
                else if (isPreviousClosingDebit && isCurrentClosingDebit)
                {
                    // Both balances in debit: a smaller debit means money came in, so 1200 Dr then
                    // 1000 Dr writes a deposit of 200.
                    if (previousClosingBalance > currentClosingBalance)
                    {
                        newDataRow["Deposits"] = previousClosingBalance - currentClosingBalance;
                    }
                    else
                    {
                        newDataRow["Withdrawals"] = currentClosingBalance - previousClosingBalance;
                    }
                    newDataRow[idbiDataTable.Columns.Count - 1] = currentClosingBalance;
                }
                else if (isCurrentClosingDebit)
                {
                    newDataRow["Withdrawals"] = previousClosingBalance + currentClosingBalance;
                    newDataRow[idbiDataTable.Columns.Count - 1] = currentClosingBalance;
                }
                else
                {
                    newDataRow["Deposits"] = previousClosingBalance + currentClosingBalance;
                    newDataRow[idbiDataTable.Columns.Count - 1] = currentClosingBalance;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting amount. Exception: " +
                    ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns true only when the text ends in exactly " Dr", space and case included.
        /// "2,500.00 Dr" is debit, while "2,500.00Dr", a lower-case "dr", null, blank and strings
        /// under three characters are not.
        /// </summary>
        private bool IsDebitTransaction(string closingBalance)
        {
            try
            {
                bool isDebit = false;

                if (!string.IsNullOrWhiteSpace(closingBalance) && closingBalance.Length >= 3)
                {
                    string value = closingBalance.Substring(closingBalance.Length - 3);

                    if(" Dr".Equals(value))
                    {
                        isDebit = true;
                    }
                }

                return isDebit;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while checking is debit transaction. Exception: " +
                    ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
