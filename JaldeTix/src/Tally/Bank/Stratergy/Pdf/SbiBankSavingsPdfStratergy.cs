/*
 * Turns an SBI savings statement PDF into bank statement entities. GetDataTableForSbiFile runs
 * Tabula's spreadsheet extraction on each PdfPig page and flattens every ruled table into one
 * DataTable. It names the columns from the first cells it meets and drops repeated header rows and
 * blank rows. GetBankStatementEntities then reads that table by column name, applies the import
 * settings' date filter and maps each row to an entity. Both methods log any exception and rethrow
 * it.
 */
using BusinessEntity;
using JaldeTix.Tally.Bank.Stratergy.Pdf.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Tabula;
using Tabula.Extractors;
using UglyToad.PdfPig;

namespace JaldeTix.Tally.Bank.Stratergy.Pdf
{
    public class SbiBankSavingsPdfStratergy : IBankPdfStratergy
    {
        private readonly log4net.ILog _logger
          = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private BankStatementImportSettings BankStatementImportSettings { get; }

        public SbiBankSavingsPdfStratergy(BankStatementImportSettings bankStatementImportSettings)
        {
            BankStatementImportSettings = bankStatementImportSettings;
        }

        /// <summary>
        /// Every column read by name here must match the extracted header text after line breaks
        /// are removed, or the DataRow indexer throws and the error is logged and rethrown.
        /// </summary>
        public List<BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                DataTable dt = GetDataTableForSbiFile(bankStatementFilePath);
                List<BankStatementEntity> bankStatementEntities = new List<BankStatementEntity>();
                foreach (DataRow row in dt.Rows)
                {
                    BankStatementEntity newEntry = new BankStatementEntity();
                    // A blank date ends the import: this row and every row after it are ignored.
                    if (string.IsNullOrWhiteSpace(row["Txn Date"].ToString()))
                    {
                        _logger.Info("Reach end of the sbi file for processing.");
                        break;
                    }

                    // Convert parses the date and amounts with the current culture, so a cell it
                    // cannot read throws and aborts the whole import.
                    newEntry.TransactionDate = Convert.ToDateTime(row["Txn Date"].ToString());
                    // Rows before FromDateTime are skipped unless UploadAllData is set; a date
                    // equal to FromDateTime is kept.
                    if (!BankStatementImportSettings.UploadAllData
                        && BankStatementImportSettings.FromDateTime > newEntry.TransactionDate)
                    {
                        continue;
                    }

                    string narration = row["Description"].ToString();
                    if (string.IsNullOrWhiteSpace(narration))
                    {
                        narration = string.Empty;
                    }

                    string refNo = row["Ref No./ChequeNo."].ToString();
                    if (string.IsNullOrWhiteSpace(refNo))
                    {
                        refNo = string.Empty;
                    }
                    newEntry.InstrumentNumber = refNo;
                    // Narration is the description plus the reference joined by ' - ', so 'NEFT
                    // TRANSFER' and '12345' give 'NEFT TRANSFER - 12345'; with a blank description
                    // only the reference is appended.
                    if (!string.IsNullOrWhiteSpace(narration))
                    {
                        newEntry.Narration = narration;
                    }
                    if (!string.IsNullOrWhiteSpace(refNo))
                    {
                        if (!string.IsNullOrWhiteSpace(narration))
                        {
                            newEntry.Narration += $" - ";
                        }
                        newEntry.Narration += refNo;
                    }

                    // A blank Debit or Credit cell leaves that amount unassigned.
                    if (!string.IsNullOrWhiteSpace(row["Debit"].ToString()))
                    {
                        newEntry.Withdrawal = Convert.ToDecimal(row["Debit"].ToString());
                    }
                    if (!string.IsNullOrWhiteSpace(row["Credit"].ToString()))
                    {
                        newEntry.Deposit = Convert.ToDecimal(row["Credit"].ToString());
                    }
                    bankStatementEntities.Add(newEntry);
                }

                return bankStatementEntities;
            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while getting bank statement entities. Exception: "
                    + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Columns are shared by all tables and pages. The first ColumnCount cells met become the
        /// header, and later cells are taken ColumnCount at a time as rows, which relies on Cells
        /// being in row order and holding whole rows.
        /// </summary>
        private DataTable GetDataTableForSbiFile(string bankStatementFilePath)
        {
            try
            {
                DataTable resultDataTable = new DataTable();

                using (PdfDocument document = PdfDocument.Open(bankStatementFilePath, new ParsingOptions() { ClipPaths = true }))
                {

                    int numberOfPages = document.NumberOfPages;

                    for (int i = 1; i <= numberOfPages; i++)
                    {
                        PageArea page = ObjectExtractor.Extract(document, i);

                        // detect tables
                        var spreadsheets = (new SpreadsheetExtractionAlgorithm()).Extract(page);
                        foreach (var table in spreadsheets)
                        {
                            for (int j = 0; j < table.Cells.Count(); j++)
                            {
                                // CR and LF are stripped from header text so a heading wrapped
                                // over two lines, such as 'Ref No./Cheque' and 'No.', becomes the
                                // 'Ref No./ChequeNo.' key read later.
                                if (resultDataTable.Columns.Count < table.ColumnCount)
                                {
                                    String text = table.Cells[j].GetText();
                                    text = text.Replace("\r", String.Empty);
                                    text = text.Replace("\n", String.Empty);
                                    resultDataTable.Columns.Add(text);
                                    continue;
                                }

                                DataRow newRow = resultDataTable.NewRow();
                                bool isEmpty = true;
                                // The inner loop advances j one cell per column; the j-- below
                                // undoes the outer loop's j++ so the next row starts at the next
                                // unread cell.
                                for (int k = 0; k < table.ColumnCount; k++)
                                {
                                    String text = table.Cells[j].GetText();
                                    text = text.Replace("\r", String.Empty);
                                    text = text.Replace("\n", String.Empty);
                                    // A first cell of 'Txn Date' marks a repeated header. With 7
                                    // columns and the row starting at j = 14, j becomes 21, the
                                    // break skips j++, j-- gives 20 and the outer j++ resumes at
                                    // 21; isEmpty stays true so the row is not added.
                                    if (k == 0 && "Txn Date".Equals(text))
                                    {
                                        //Need to remove sbi header 
                                        j = j + table.ColumnCount;
                                        break;
                                    }
                                    newRow[k] = text;
                                    if (isEmpty && !string.IsNullOrWhiteSpace(newRow[k].ToString()))
                                    {
                                        isEmpty = false;
                                    }
                                    j++;
                                }
                                j--;
                                // Rows whose cells are all blank are dropped.
                                if (!isEmpty)
                                {
                                    resultDataTable.Rows.Add(newRow);
                                }
                            }
                        }
                    }
                }
                return resultDataTable;
            }
            catch (Exception exception)
            {
                _logger.Error($"Exception while getting datatable for sbi pdf file. Exception: "
                    + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
    }
}
