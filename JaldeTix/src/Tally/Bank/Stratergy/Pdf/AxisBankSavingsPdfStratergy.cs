/*
 * Turns an Axis savings statement PDF into BankStatementEntity objects in two passes.
 * GetDataTableForAxisFile reads every page with PdfPig and Tabula's ruling-line spreadsheet
 * extractor and flattens the tables into one DataTable whose column names come from the first
 * cells it sees. GetBankStatementEntities then reads that table by those header names, applies the
 * date cut-off from the injected BankStatementImportSettings and builds the entities. The two
 * passes share only the DataTable, so the header text found in the PDF must match the names the
 * second pass looks up.
 */
namespace JaldeTix.Tally.Bank.Stratergy.Pdf
{
    using global::Utility;

    using BusinessEntity;

    using System;
    using System.Data;
    using System.Collections.Generic;

    using Tabula;
    using Tabula.Extractors;
    using UglyToad.PdfPig;

    public class AxisBankSavingsPdfStratergy : Interface.IBankPdfStratergy
    {
        private log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set once in the constructor and read for every row; UploadAllData and FromDateTime
        /// decide which transactions are dropped.
        /// </summary>
        private BankStatementImportSettings BankStatementImportSettings
        {
            get;
        }

        public AxisBankSavingsPdfStratergy(BankStatementImportSettings bankStatementImportSettings)
        {
            this.BankStatementImportSettings = bankStatementImportSettings;
        }

        /// <summary>
        /// Maps each DataTable row to an entity in table order. Any exception, including an
        /// ArgumentException for a header name the PDF did not produce, is logged and rethrown, so
        /// the caller gets the whole list or an exception.
        /// </summary>
        public List<BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                DataTable dataTable = GetDataTableForAxisFile(bankStatementFilePath);

                List<BankStatementEntity> bankStatementEntities = new List<BankStatementEntity>();
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    BankStatementEntity bankStatementEntity = new BankStatementEntity();

                    // A blank date ends the loop rather than skipping the row, so every row after
                    // the first blank-dated one is ignored.
                    if (string.IsNullOrWhiteSpace(dataRow["Tran Date"].ToString()))
                    {
                        this._logger.Info("Reach end of the axis file for processing.");
                        break;
                    }

                    // Convert.ToDateTime uses the current culture and throws FormatException on
                    // non-date text, which ends the whole import through the catch below.
                    bankStatementEntity.TransactionDate = Convert.ToDateTime(dataRow["Tran Date"].ToString());

                    // Unless UploadAllData is set, rows dated strictly before FromDateTime are
                    // skipped; a row dated exactly FromDateTime is kept, and one a day earlier is
                    // dropped.
                    if (!(this.BankStatementImportSettings.UploadAllData) && (this.BankStatementImportSettings.FromDateTime > bankStatementEntity.TransactionDate))
                    {
                        continue;
                    }

                    string narration = dataRow["Particulars"].ToString();
                    if (string.IsNullOrWhiteSpace(narration))
                    {
                        narration = string.Empty;
                    }

                    string instrumentNumber = dataRow["Chq No"].ToString();
                    if (string.IsNullOrWhiteSpace(instrumentNumber))
                    {
                        instrumentNumber = string.Empty;
                    }
                    bankStatementEntity.InstrumentNumber = instrumentNumber;

                    // Particulars and the cheque number are joined with " - " only when both are
                    // non-blank: "NEFT-PAY" with "004512" gives "NEFT-PAY - 004512", a blank
                    // Particulars gives "004512", and both blank leave Narration unset.
                    if (!string.IsNullOrWhiteSpace(narration))
                    {
                        bankStatementEntity.Narration = narration;
                    }
                    if (!string.IsNullOrWhiteSpace(instrumentNumber))
                    {
                        if (!string.IsNullOrWhiteSpace(narration))
                        {
                            bankStatementEntity.Narration += " - ";
                        }
                        bankStatementEntity.Narration += instrumentNumber;
                    }

                    // A blank Debit leaves Withdrawal unset; text that decimal.TryParse rejects
                    // under the current culture is logged and stored as zero, because TryParse
                    // sets its out value to 0 on failure.
                    if (!string.IsNullOrWhiteSpace(dataRow["Debit"].ToString()))
                    {
                        decimal withdrawal;
                        if (!decimal.TryParse(dataRow["Debit"].ToString(), out withdrawal))
                        {
                            _logger.Warn($"Amount could not be read, so it is taken as zero. Value: {dataRow["Debit"]}");
                        }
                        bankStatementEntity.Withdrawal = withdrawal;
                    }

                    if (!string.IsNullOrWhiteSpace(dataRow["Credit"].ToString()))
                    {
                        decimal deposit;
                        if (!decimal.TryParse(dataRow["Credit"].ToString(), out deposit))
                        {
                            _logger.Warn($"Amount could not be read, so it is taken as zero. Value: {dataRow["Credit"]}");
                        }
                        bankStatementEntity.Deposit = deposit;
                    }

                    bankStatementEntities.Add(bankStatementEntity);
                }

                return bankStatementEntities;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while getting bank statement entities. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Line breaks inside cells are removed with no space put back, so a header wrapped over
        /// two lines must still yield the exact name GetBankStatementEntities looks up.
        /// </summary>
        private DataTable GetDataTableForAxisFile(string bankStatementFilePath)
        {
            try
            {
                DataTable dataTable = new DataTable();

                // The document stays open only for the page loop; PdfPig numbers pages from 1,
                // hence the loop bounds.
                using (PdfDocument document = PdfDocument.Open(bankStatementFilePath, new ParsingOptions() { ClipPaths = true }))
                {

                    var numberOfPages = document.NumberOfPages;
                    for (int pageNumber = 1; pageNumber <= numberOfPages; pageNumber++)
                    {
                        var page = ObjectExtractor.Extract(document, pageNumber);

                        // SpreadsheetExtractionAlgorithm finds tables from ruling lines, so only
                        // bordered grids are returned; one page can yield several tables,
                        // addressed below by index.
                        var ea = new SpreadsheetExtractionAlgorithm();
                        var table = ea.Extract(page);

                        for (int i = 0; i < table.Count; i++)
                        {
                            // The second table on every page is skipped whatever it holds.
                            if (i == 1)
                            {
                                continue;
                            }

                            Table tab = table[i];
                            // j starts at 1, so the first cell of each table is never read, as
                            // header or as data.
                            for (int j = 1; j < tab.Cells.Count; j++)
                            {
                                // Headers are taken while the DataTable has fewer columns than
                                // this table, so a later, wider table appends its leading cells as
                                // extra columns; adding a name already present throws
                                // DuplicateNameException.
                                if (dataTable.Columns.Count < tab.ColumnCount)
                                {
                                    string columnHeader = tab.Cells[j].GetText();
                                    columnHeader = columnHeader.Replace("\r", string.Empty);
                                    columnHeader = columnHeader.Replace("\n", string.Empty);
                                    dataTable.Columns.Add(columnHeader);
                                }
                                else
                                {
                                    string dateValue = tab.Cells[j].GetText().Replace("\r", string.Empty).Replace("\n", string.Empty);
                                    DateTime dateValueNumber;
                                    // Cells that do not parse as a date are passed over one at a
                                    // time, so text between transactions is dropped until the next
                                    // date-led cell.
                                    if (!DateTime.TryParse(dateValue, out dateValueNumber))
                                    {
                                        continue;
                                    }

                                    DataRow dataRow = dataTable.NewRow();
                                    bool isEmpty = true;

                                    // Reads tab.ColumnCount consecutive cells into one row,
                                    // advancing j itself; the j-- afterwards offsets the outer
                                    // loop's j++. Example: with 7 columns and a date at cell 8,
                                    // cells 8 to 14 fill the row, j ends at 15, steps back to 14
                                    // and the outer loop resumes at 15.
                                    for (int countColumn = 0; countColumn < tab.ColumnCount; countColumn++)
                                    {
                                        string cellData = tab.Cells[j].GetText();
                                        cellData = cellData.Replace("\r", string.Empty);
                                        cellData = cellData.Replace("\n", string.Empty);
                                        dataRow[countColumn] = cellData;

                                        if (isEmpty && !string.IsNullOrWhiteSpace(dataRow[countColumn].ToString()))
                                        {
                                            isEmpty = false;
                                        }

                                        j++;
                                    }
                                    j--;

                                    // A row is kept only if at least one cell holds non-blank
                                    // text.
                                    if (!isEmpty)
                                    {
                                        dataTable.Rows.Add(dataRow);
                                    }
                                }
                            }
                        }
                    }
                }

                return dataTable;
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while getting datatable for axis pdf file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
