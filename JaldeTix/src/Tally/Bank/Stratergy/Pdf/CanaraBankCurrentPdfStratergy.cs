/*
 * Turns a Canara Bank current-account statement PDF into BankStatementEntity objects.
 * GetDataTableForCanaraBankFile extracts ruled tables from every page with PdfPig and Tabula,
 * names the DataTable columns after the first cells it meets, skips repeated TRANSDATE header rows
 * and folds wrapped description lines into the row above. GetBankStatementEntities then reads that
 * table by header name, drops rows without a readable date or before the configured cut-off, and
 * builds the entities. BankStatementImportSettings, set in the constructor, is the only state
 * besides the logger.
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

    public class CanaraBankCurrentPdfStratergy : Interface.IBankPdfStratergy
    {
        private log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private BankStatementImportSettings BankStatementImportSettings
        {
            get;
        }

        public CanaraBankCurrentPdfStratergy(BankStatementImportSettings bankStatementImportSettings)
        {
            this.BankStatementImportSettings = bankStatementImportSettings;
        }

        /// <summary>
        /// Converts rows in table order; any exception, such as an ArgumentException for a header
        /// name missing from the PDF, is logged and rethrown, so no partial list is returned.
        /// </summary>
        public List<BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                DataTable dataTable = GetDataTableForCanaraBankFile(bankStatementFilePath);

                List<BankStatementEntity> bankStatementEntities = new List<BankStatementEntity>();
                int i = 0;
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // The counter advances for every row, including those skipped below, so the
                    // logged number matches the row's position in the DataTable counting from 1.
                    this._logger.Info(string.Format("Processing row no: {0}", ++i));
                    BankStatementEntity bankStatementEntity = new BankStatementEntity();

                    // Blank or unreadable dates skip just that row and the loop carries on, so
                    // stray lines anywhere in the table do not end the import.
                    if (string.IsNullOrWhiteSpace(dataRow["TRANSDATE"].ToString()))
                    {
                        this._logger.Info("Blank row found while processing the canara bank file.");
                        continue;
                    }

                    DateTime transactionDateTime;
                    // TryParse guards the Convert.ToDateTime call below; both use the current
                    // culture, so text accepted here also converts there.
                    if (!DateTime.TryParse(dataRow["TRANSDATE"].ToString(), out transactionDateTime))
                    {
                        this._logger.Info("Not a valid TransDate. Continue..");
                        continue;
                    }
                    bankStatementEntity.TransactionDate = Convert.ToDateTime(dataRow["TRANSDATE"].ToString());

                    // Unless UploadAllData is set, transactions strictly earlier than FromDateTime
                    // are left out; one dated exactly FromDateTime is kept.
                    if (!(this.BankStatementImportSettings.UploadAllData) && (this.BankStatementImportSettings.FromDateTime > bankStatementEntity.TransactionDate))
                    {
                        continue;
                    }

                    string narration = dataRow["Description"].ToString();
                    if (string.IsNullOrWhiteSpace(narration))
                    {
                        narration = string.Empty;
                    }

                    string instrumentNumber = dataRow["REF/CHQ.NO"].ToString();
                    if (string.IsNullOrWhiteSpace(instrumentNumber))
                    {
                        instrumentNumber = string.Empty;
                    }
                    bankStatementEntity.InstrumentNumber = instrumentNumber;

                    // Description and REF/CHQ.NO are joined with " - " only when both are
                    // non-blank: "BY CLG" and "778812" give "BY CLG - 778812"; either one alone is
                    // used as is, and with both blank Narration stays unset.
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

                    // A blank amount leaves the field unset; non-blank text that decimal.TryParse
                    // rejects is logged and stored as zero, since TryParse sets its out value to 0
                    // on failure.
                    if (!string.IsNullOrWhiteSpace(dataRow["WITHDRAWS"].ToString()))
                    {
                        decimal withdrawal;
                        if (!decimal.TryParse(dataRow["WITHDRAWS"].ToString(), out withdrawal))
                        {
                            _logger.Warn($"Amount could not be read, so it is taken as zero. Value: {dataRow["WITHDRAWS"]}");
                        }
                        bankStatementEntity.Withdrawal = withdrawal;
                    }

                    if (!string.IsNullOrWhiteSpace(dataRow["DEPOSIT"].ToString()))
                    {
                        decimal deposit;
                        if (!decimal.TryParse(dataRow["DEPOSIT"].ToString(), out deposit))
                        {
                            _logger.Warn($"Amount could not be read, so it is taken as zero. Value: {dataRow["DEPOSIT"]}");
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
        /// Walks each table's cells in order: while the DataTable has fewer columns than the table,
        /// cells become headers; after that each step reads tab.ColumnCount cells as one row. Every
        /// table on every page is used.
        /// </summary>
        private DataTable GetDataTableForCanaraBankFile(string bankStatementFilePath)
        {
            try
            {
                DataTable dataTable = new DataTable();

                using (PdfDocument document = PdfDocument.Open(bankStatementFilePath, new ParsingOptions() { ClipPaths = true }))
                {

                    var numberOfPages = document.NumberOfPages;
                    for (int pageNumber = 1; pageNumber <= numberOfPages; pageNumber++)
                    {
                        var page = ObjectExtractor.Extract(document, pageNumber);

                        var ea = new SpreadsheetExtractionAlgorithm();
                        var table = ea.Extract(page);

                        for (int i = 0; i < table.Count; i++)
                        {
                            Table tab = table[i];
                            for (int j = 0; j < tab.Cells.Count; j++)
                            {
                                // Header capture depends on the column count alone, so the first
                                // cells of the first table on page one name the columns; a later
                                // table with more columns would add its leading cells as further
                                // columns.
                                if (dataTable.Columns.Count < tab.ColumnCount)
                                {
                                    string columnHeader = tab.Cells[j].GetText();
                                    columnHeader = columnHeader.Replace("\r", string.Empty);
                                    columnHeader = columnHeader.Replace("\n", string.Empty);
                                    dataTable.Columns.Add(columnHeader);
                                }
                                else
                                {
                                    DataRow dataRow = dataTable.NewRow();
                                    bool isEmpty = true;

                                    for (int countColumn = 0; countColumn < tab.ColumnCount; countColumn++)
                                    {
                                        string cellData = tab.Cells[j].GetText();
                                        cellData = cellData.Replace("\r", string.Empty);
                                        cellData = cellData.Replace("\n", string.Empty);

                                        // A row whose first cell reads exactly TRANSDATE is a
                                        // repeated header. The dataRow test is always true on a
                                        // fresh row, whose DBNull values print as empty text. From
                                        // header cell k, j becomes k+C, the j-- below gives k+C-1
                                        // and the outer j++ lands on k+C, the next row's first
                                        // cell.
                                        if (countColumn == 0 && "TRANSDATE".Equals(cellData) && string.IsNullOrWhiteSpace(dataRow[countColumn].ToString()))
                                        {
                                            j = j + tab.ColumnCount;
                                            break;
                                        }

                                        // A blank first cell marks a wrapped line: the text four
                                        // cells to its right, the fifth column, is appended to the
                                        // previous row's Description with no space, so "UPI/CR/"
                                        // and "SHOPNAME" become "UPI/CR/SHOPNAME". With no
                                        // previous row the line is simply skipped; either way j
                                        // moves past the whole line as for a header.
                                        if (countColumn == 0 && string.IsNullOrWhiteSpace(cellData))
                                        {
                                            if (dataTable.Rows.Count > 0)
                                            {
                                                string narration = tab.Cells[j+4].GetText();
                                                narration = narration.Replace("\r", string.Empty);
                                                narration = narration.Replace("\n", string.Empty);

                                                DataRow previousRow = dataTable.Rows[dataTable.Rows.Count - 1];
                                                previousRow["Description"] = previousRow["Description"].ToString() + narration;
                                            }
                                            j = j + tab.ColumnCount;
                                            break;
                                        }

                                        // Values are stored by position, so each data row's column
                                        // order must match the header order captured earlier.
                                        dataRow[countColumn] = cellData;

                                        if (isEmpty && !string.IsNullOrWhiteSpace(dataRow[countColumn].ToString()))
                                        {
                                            isEmpty = false;
                                        }

                                        j++;
                                    }
                                    // Steps back one cell because the column loop left j on the
                                    // next row's first cell and the outer loop advances it again.
                                    j--;

                                    // Only rows holding some non-blank text are added.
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
                this._logger.Error("Exception while getting datatable for sbi pdf file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
