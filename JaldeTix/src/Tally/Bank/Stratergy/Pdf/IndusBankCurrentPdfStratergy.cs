/*
 * Turns an Indus current-account statement PDF into BankStatementEntity objects.
 * GetDataTableForIndusBankFile reads ruled tables from every page with PdfPig and Tabula, skipping
 * fixed table positions, names columns after the first cells of the first kept table and starts a
 * row at each cell that parses as a date. GetBankStatementEntities drops the first collected row,
 * then reads the rest by header name, applies the cut-off from BankStatementImportSettings and
 * builds the entities.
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

    public class IndusBankCurrentPdfStratergy : Interface.IBankPdfStratergy
    {
        private log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private BankStatementImportSettings BankStatementImportSettings
        {
            get;
        }

        public IndusBankCurrentPdfStratergy(BankStatementImportSettings bankStatementImportSettings)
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
                DataTable dataTable = GetDataTableForIndusBankFile(bankStatementFilePath);
                // The first collected row is discarded before conversion whenever there is one, so
                // it never becomes an entity; an empty table yields an empty list.
                if (dataTable.Rows.Count > 0)
                {
                    //delete first row
                    dataTable.Rows.RemoveAt(0);
                }

                List<BankStatementEntity> bankStatementEntities = new List<BankStatementEntity>();
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    BankStatementEntity bankStatementEntity = new BankStatementEntity();

                    // A blank Date stops the loop, so rows after the first blank-dated one are
                    // ignored.
                    if (string.IsNullOrWhiteSpace(dataRow["Date"].ToString()))
                    {
                        this._logger.Info("Reach end of the indus file for processing.");
                        break;
                    }

                    // Convert.ToDateTime uses the current culture and throws FormatException on
                    // non-date text, ending the import through the catch below.
                    bankStatementEntity.TransactionDate = Convert.ToDateTime(dataRow["Date"].ToString());

                    // Unless UploadAllData is set, rows strictly earlier than FromDateTime are
                    // skipped; a row dated exactly FromDateTime is kept.
                    if (!(this.BankStatementImportSettings.UploadAllData) && (this.BankStatementImportSettings.FromDateTime > bankStatementEntity.TransactionDate))
                    {
                        continue;
                    }

                    string narration = dataRow["Particulars"].ToString();
                    if (string.IsNullOrWhiteSpace(narration))
                    {
                        narration = string.Empty;
                    }

                    string instrumentNumber = dataRow["Chq./Ref. No"].ToString();
                    if (string.IsNullOrWhiteSpace(instrumentNumber))
                    {
                        instrumentNumber = string.Empty;
                    }
                    bankStatementEntity.InstrumentNumber = instrumentNumber;

                    // Particulars and Chq./Ref. No are joined with " - " only when both are
                    // non-blank; either alone is used as is, and both blank leave Narration unset.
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

                    // A blank Withdrawal leaves the field unset; text decimal.TryParse rejects is
                    // logged with the transaction date and stored as zero, since TryParse sets its
                    // out value to 0 on failure.
                    if (!string.IsNullOrWhiteSpace(dataRow["Withdrawal"].ToString()))
                    {
                        decimal withdrawal;
                        if (!decimal.TryParse(dataRow["Withdrawal"].ToString(), out withdrawal))
                        {
                            this._logger.Warn("Unable to parse withdrawal amount '" + dataRow["Withdrawal"].ToString() + "' for transaction dated " + bankStatementEntity.TransactionDate.ToString() + "; amount set to zero.");
                        }
                        bankStatementEntity.Withdrawal = withdrawal;
                    }

                    if (!string.IsNullOrWhiteSpace(dataRow["Deposit"].ToString()))
                    {
                        decimal deposit;
                        if (!decimal.TryParse(dataRow["Deposit"].ToString(), out deposit))
                        {
                            this._logger.Warn("Unable to parse deposit amount '" + dataRow["Deposit"].ToString() + "' for transaction dated " + bankStatementEntity.TransactionDate.ToString() + "; amount set to zero.");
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
        /// Builds one DataTable from the kept tables of every page; line breaks in cells are
        /// removed with no space, so wrapped header text must still produce the names
        /// GetBankStatementEntities looks up.
        /// </summary>
        private DataTable GetDataTableForIndusBankFile(string bankStatementFilePath)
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
                            // Tables are picked by position: on page one the first, second and
                            // fourth are skipped, so the third is the first read and supplies the
                            // headers; on later pages only the second is skipped.
                            if (pageNumber == 1 && (i == 0 || i == 1 || i == 3))
                            {
                                continue;
                            }

                            if (pageNumber != 1 && (i == 1))
                            {
                                continue;
                            }

                            Table tab = table[i];
                            // j starts at 0 here, so a table's first cell can become a header or
                            // start a row.
                            for (int j = 0; j < tab.Cells.Count; j++)
                            {
                                // Headers are taken while the DataTable has fewer columns than
                                // this table, so a later, wider table appends its leading cells as
                                // further columns.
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
                                    // Cells that are not dates are passed over one at a time, so
                                    // repeated headers and other text are skipped until the next
                                    // date-led cell.
                                    if (!DateTime.TryParse(dateValue, out dateValueNumber))
                                    {
                                        continue;
                                    }

                                    DataRow dataRow = dataTable.NewRow();
                                    bool isEmpty = true;

                                    // Reads tab.ColumnCount consecutive cells as one row. With 6
                                    // columns and a date at cell 12, cells 12 to 17 fill the row,
                                    // j reaches 18, the j-- below leaves 17 and the outer loop
                                    // resumes at 18.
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
                this._logger.Error("Exception while getting datatable for indus pdf file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
