/*
 * Turns an ICICI savings statement PDF into BankStatementEntity objects. GetDataTableForIciciFile
 * reads ruled tables page by page with PdfPig and Tabula, walking each table row by row: the first
 * usable row on page one supplies column names, repeated header rows are recognised by their first
 * cell and skipped, and every other row with a non-blank first cell is copied across by column
 * position. GetBankStatementEntities reads the result by header name, applies the date cut-off
 * from BankStatementImportSettings and builds the entities.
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

    public class IciciBankSavingsPdfStratergy : Interface.IBankPdfStratergy
    {
        private log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private BankStatementImportSettings BankStatementImportSettings
        {
            get;
        }

        public IciciBankSavingsPdfStratergy(BankStatementImportSettings bankStatementImportSettings)
        {
            this.BankStatementImportSettings = bankStatementImportSettings;
        }

        /// <summary>
        /// Converts rows in table order; any exception, including an ArgumentException for a header
        /// name the PDF did not produce, is logged and rethrown.
        /// </summary>
        public List<BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                DataTable dataTable = GetDataTableForIciciFile(bankStatementFilePath);

                List<BankStatementEntity> bankStatementEntities = new List<BankStatementEntity>();
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    BankStatementEntity bankStatementEntity = new BankStatementEntity();

                    // A blank Transaction Date stops the loop, so rows after it are never
                    // converted.
                    if (string.IsNullOrWhiteSpace(dataRow["Transaction Date"].ToString()))
                    {
                        this._logger.Info("Reach end of the icici file for processing.");
                        break;
                    }

                    // The extractor keeps any row with a non-blank first cell without checking
                    // that it is a date, so non-date text fails here: Convert.ToDateTime throws
                    // FormatException and the import ends through the catch.
                    bankStatementEntity.TransactionDate = Convert.ToDateTime(dataRow["Transaction Date"].ToString());

                    // Unless UploadAllData is set, rows strictly earlier than FromDateTime are
                    // skipped; a row dated exactly FromDateTime is kept.
                    if (!(this.BankStatementImportSettings.UploadAllData) && (this.BankStatementImportSettings.FromDateTime > bankStatementEntity.TransactionDate))
                    {
                        continue;
                    }

                    string narration = dataRow["Transaction Remarks"].ToString();
                    if (string.IsNullOrWhiteSpace(narration))
                    {
                        narration = string.Empty;
                    }

                    string instrumentNumber = dataRow["Cheque Number"].ToString();
                    if (string.IsNullOrWhiteSpace(instrumentNumber))
                    {
                        instrumentNumber = string.Empty;
                    }
                    bankStatementEntity.InstrumentNumber = instrumentNumber;

                    // Remarks and cheque number are joined with " - " only when both are
                    // non-blank: "BIL/ONL" and "000123" give "BIL/ONL - 000123"; either alone is
                    // used as is, and both blank leave Narration unset.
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

                    // A blank amount leaves the field unset; text decimal.TryParse rejects under
                    // the current culture is logged and stored as zero, since TryParse sets its
                    // out value to 0 on failure.
                    if (!string.IsNullOrWhiteSpace(dataRow["Withdrawal Amount"].ToString()))
                    {
                        decimal withdrawal;
                        if (!decimal.TryParse(dataRow["Withdrawal Amount"].ToString(), out withdrawal))
                        {
                            _logger.Warn($"Amount could not be read, so it is taken as zero. Value: {dataRow["Withdrawal Amount"]}");
                        }
                        bankStatementEntity.Withdrawal = withdrawal;
                    }

                    if (!string.IsNullOrWhiteSpace(dataRow["Deposit Amount"].ToString()))
                    {
                        decimal deposit;
                        if (!decimal.TryParse(dataRow["Deposit Amount"].ToString(), out deposit))
                        {
                            _logger.Warn($"Amount could not be read, so it is taken as zero. Value: {dataRow["Deposit Amount"]}");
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
        /// Reads Tabula's row grid (tab.Rows) rather than the flat cell list, so each iteration is
        /// one visual row and values are copied by column index.
        /// </summary>
        private DataTable GetDataTableForIciciFile(string bankStatementFilePath)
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

                        // Every table on every page is read; which ones hold transactions is
                        // decided only by the row checks below.
                        for (int i = 0; i < table.Count; i++)
                        {
                            Table tab = table[i];
                            for (int j = 0; j < tab.Rows.Count; j++)
                            {
                                // Rows with a blank first cell are skipped before any other check,
                                // so they can neither become headers nor be kept as data.
                                if (string.IsNullOrWhiteSpace(tab.Rows[j][0].GetText()))
                                {
                                    continue;
                                }

                                // Header columns are added only on page one and only while the
                                // table has fewer columns than the grid; later header rows on
                                // other pages are recognised by their first cell and skipped.
                                if (pageNumber == 1 && dataTable.Columns.Count < tab.ColumnCount)
                                {
                                    // Header names lose line breaks and brackets and are trimmed;
                                    // line breaks go with no space, so "Cheque" wrapped over
                                    // "Number" becomes "ChequeNumber", and the result must match
                                    // what GetBankStatementEntities looks up.
                                    for (int countColumn = 0; countColumn < tab.ColumnCount; countColumn++)
                                    {
                                        string columnHeader = tab.Rows[j][countColumn].GetText();
                                        columnHeader = columnHeader.Replace("\r", string.Empty);
                                        columnHeader = columnHeader.Replace("\n", string.Empty);
                                        columnHeader = columnHeader.Replace("(", string.Empty);
                                        columnHeader = columnHeader.Replace(")", string.Empty);
                                        columnHeader = columnHeader.Trim();
                                        dataTable.Columns.Add(columnHeader);
                                    }
                                }
                                else if (dataTable.Columns.Count > 0 && tab.Rows[j][0].GetText().Replace("\r", string.Empty).Replace("\n", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty).Trim() == dataTable.Columns[0].ColumnName)
                                {
                                    continue;
                                }
                                else
                                {
                                    DataRow dataRow = dataTable.NewRow();
                                    bool isEmpty = true;

                                    // Data cells lose only line breaks; brackets and surrounding
                                    // spaces are kept, unlike in header names.
                                    for (int countColumn = 0; countColumn < tab.ColumnCount; countColumn++)
                                    {
                                        string cellData = tab.Rows[j][countColumn].GetText();
                                        cellData = cellData.Replace("\r", string.Empty);
                                        cellData = cellData.Replace("\n", string.Empty);
                                        dataRow[countColumn] = cellData;

                                        if (isEmpty && !string.IsNullOrWhiteSpace(dataRow[countColumn].ToString()))
                                        {
                                            isEmpty = false;
                                        }
                                    }

                                    // Rows with no non-blank cell are dropped.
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
                this._logger.Error("Exception while getting datatable for icici pdf file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
