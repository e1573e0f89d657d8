/*
 * Turns an HDFC savings statement PDF into BankStatementEntity objects. GetDataTableForHdfcFile
 * finds table regions with Tabula's Nurminen detector, reads each with the stream-style
 * BasicExtractionAlgorithm and, on page one, records each header's horizontal span in
 * HdfcBankPdfColumns; GetColumnName later uses those spans to choose a data cell's column by its
 * right edge. Lines that do not start with a date are folded into Narration, and the first
 * STATEMENT SUMMARY:- cell stops extraction across all remaining tables and pages.
 * GetBankStatementEntities then converts the rows by header name and applies the date cut-off from
 * BankStatementImportSettings.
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
    using Tabula.Detectors;

    public class HdfcBankSavingsPdfStratergy : Interface.IBankPdfStratergy
    {
        private log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private string _appDataFolder = string.Empty;
        /// <summary>
        /// Column spans in left-to-right order, filled while page one's header is read and
        /// consulted by GetColumnName for every data cell afterwards, so the header must be read
        /// before any data cell is placed.
        /// </summary>
        private List<HdfcBankPdfColumn> HdfcBankPdfColumns = new List<HdfcBankPdfColumn>();
        /// <summary>
        /// One header's name with its horizontal extent on the page; MaxX stays 0 until the next
        /// header closes the span.
        /// </summary>
        private class HdfcBankPdfColumn
        {
            public string ColumnName { get; set; }
            public double MinX { get; set; }
            public double MaxX { get; set; }

            public HdfcBankPdfColumn(string columnName, double minX, double maxX)
            {
                this.ColumnName = columnName;
                this.MinX = minX;
                this.MaxX = maxX;
            }
        }

        private BankStatementImportSettings BankStatementImportSettings
        {
            get;
        }

        public HdfcBankSavingsPdfStratergy(BankStatementImportSettings bankStatementImportSettings)
        {
            this.BankStatementImportSettings = bankStatementImportSettings;
        }

        /// <summary>
        /// Converts rows in table order; any exception is logged and rethrown, so the caller gets
        /// the full list or an exception.
        /// </summary>
        public List<BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                DataTable dataTable = GetDataTableForHdfcFile(bankStatementFilePath);

                List<BankStatementEntity> bankStatementEntities = new List<BankStatementEntity>();
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    BankStatementEntity bankStatementEntity = new BankStatementEntity();

                    // A blank Date ends processing, so rows after the first blank-dated row are
                    // not converted.
                    if (string.IsNullOrWhiteSpace(dataRow["Date"].ToString()))
                    {
                        this._logger.Info("Reach end of the sbi file for processing.");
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

                    string narration = dataRow["Narration"].ToString();
                    if (string.IsNullOrWhiteSpace(narration))
                    {
                        narration = string.Empty;
                    }

                    string instrumentNumber = dataRow["Chq./Ref.No."].ToString();
                    if (string.IsNullOrWhiteSpace(instrumentNumber))
                    {
                        instrumentNumber = string.Empty;
                    }
                    bankStatementEntity.InstrumentNumber = instrumentNumber;

                    // Narration and Chq./Ref.No. are joined with " - " only when both are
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

                    // Convert.ToDecimal throws on text it cannot read, so here an unreadable
                    // amount aborts the whole import instead of becoming zero; a blank amount
                    // leaves the field unset.
                    if (!string.IsNullOrWhiteSpace(dataRow["Withdrawal Amt."].ToString()))
                    {
                        bankStatementEntity.Withdrawal = Convert.ToDecimal(dataRow["Withdrawal Amt."].ToString());
                    }

                    if (!string.IsNullOrWhiteSpace(dataRow["Deposit Amt."].ToString()))
                    {
                        bankStatementEntity.Deposit = Convert.ToDecimal(dataRow["Deposit Amt."].ToString());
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
        /// Scans spans left to right and returns the first whose MaxX is at or beyond x; MinX is
        /// not consulted. Example: spans ending at 80, 250 and 560 send x=120 to the second column
        /// and x=80 to the first. An x past the last MaxX, or an empty span list, throws, is logged
        /// here and rethrown.
        /// </summary>
        private string GetColumnName(double x)
        {
            try
            {
                foreach (HdfcBankPdfColumn column in this.HdfcBankPdfColumns)
                {
                    if (x <= column.MaxX)
                    {
                        return column.ColumnName;
                    }
                }

                throw new Exception(string.Format("No Column Name found for position x: {0}", x));
            }
            catch (Exception)
            {
                this._logger.Error(string.Format("Exception while getting column name for double x: {0}", x));
                throw;
            }
        }

        /// <summary>
        /// Headers come only from page one; data cells are placed through GetColumnName, so each
        /// value lands in the column whose span holds its right edge, not by its index. isLastPage,
        /// once set, stops the page, region and table loops at their next check.
        /// </summary>
        private DataTable GetDataTableForHdfcFile(string bankStatementFilePath)
        {
            try
            {
                DataTable dataTable = new DataTable();
                bool isLastPage = false;

                using (PdfDocument document = PdfDocument.Open(bankStatementFilePath, new ParsingOptions() { ClipPaths = true }))
                {

                    var numberOfPages = document.NumberOfPages;
                    for (int pageNumber = 1; pageNumber <= numberOfPages; pageNumber++)
                    {
                        if (isLastPage)
                        {
                            break;
                        }

                        int rowCount = 0;

                        var page = ObjectExtractor.Extract(document, pageNumber);

                        // The detector returns candidate table areas; each is cropped from the
                        // page with GetArea and extracted separately, so one page can give several
                        // tables.
                        var detector = new SimpleNurminenDetectionAlgorithm();
                        var regions = detector.Detect(page);

                        IExtractionAlgorithm ea = new BasicExtractionAlgorithm();
                        foreach (var region in regions)
                        {
                            if (isLastPage)
                            {
                                break;
                            }

                            var tabledata = ea.Extract(page.GetArea(region.BoundingBox));
                            foreach (var table in tabledata)
                            {
                                if (isLastPage)
                                {
                                    break;
                                }

                                    for (int j = 0; j < table.Cells.Count; j++)
                                    {
                                        // Headers are taken only on page one, and only while the
                                        // DataTable is narrower than this table.
                                        if (pageNumber == 1 && dataTable.Columns.Count < table.ColumnCount)
                                        {
                                            string columnHeader = table.Cells[j].GetText();
                                            columnHeader = columnHeader.Replace("\r", string.Empty);
                                            columnHeader = columnHeader.Replace("\n", string.Empty);
                                            dataTable.Columns.Add(columnHeader);

                                            // Spans are chained: the first starts at the table's
                                            // MinX, each later header closes the previous span at
                                            // its own MinX, and the last runs to the table's MaxX.
                                            // Example: a table from 25 to 560 with headers
                                            // starting at 25, 80 and 250 gives spans 25 to 80, 80
                                            // to 250 and 250 to 560.
                                            if (j == 0)
                                            {
                                                this.HdfcBankPdfColumns.Add(new HdfcBankPdfColumn(columnHeader, table.MinX, 0));
                                            }
                                            else if (j == table.ColumnCount - 1)
                                            {
                                                double prevMaxX = table.Cells[j].MinX;
                                                this.HdfcBankPdfColumns[j - 1].MaxX = prevMaxX;
                                                this.HdfcBankPdfColumns.Add(new HdfcBankPdfColumn(columnHeader, prevMaxX, table.MaxX));
                                            }
                                            else
                                            {
                                                double prevMaxX = table.Cells[j].MinX;
                                                this.HdfcBankPdfColumns[j - 1].MaxX = prevMaxX;
                                                this.HdfcBankPdfColumns.Add(new HdfcBankPdfColumn(columnHeader, table.Cells[j].MinX, 0));
                                            }
                                        }
                                        else
                                        {
                                            DataRow dataRow = dataTable.NewRow();
                                            bool isEmpty = true;

                                            // Reads one cell per column, so the last column is
                                            // consumed with the rest of its row.
                                            for (int countColumn = 0; countColumn < dataTable.Columns.Count; countColumn++)
                                            {
                                                string cellData = table.Cells[j].GetText();
                                                cellData = cellData.Replace("\r", string.Empty);
                                                cellData = cellData.Replace("\n", string.Empty);

                                                // The summary marker ends extraction: j jumps to the
                                                // cell count so the cell loop exits, and isLastPage
                                                // makes the table, region and page loops stop too.
                                                if ("STATEMENT SUMMARY:-".Equals(cellData))
                                                {
                                                    j = table.Cells.Count;
                                                    isLastPage = true;
                                                    break;
                                                }

                                                //code for hdfc pdf bank statement only - if it does not have date
                                                DateTime withdrawalAmountValue;
                                                // At the start of a row a non-date cell is a
                                                // continuation: its text goes onto the previous
                                                // row's Narration with no separator, and only that
                                                // one cell is consumed. From cell k, j becomes k+1,
                                                // the j-- below gives k and the outer j++ moves to
                                                // k+1. With no previous row the text is dropped.
                                                if (countColumn == 0 && !DateTime.TryParse(cellData, out withdrawalAmountValue))
                                                {
                                                    //concate Narration from the last row
                                                    int rowNo = dataTable.Rows.Count;
                                                    if (rowNo > 0)
                                                    {
                                                        DataRow lastRow = dataTable.Rows[rowNo - 1];
                                                        lastRow["Narration"] = lastRow["Narration"]?.ToString() + cellData;
                                                    }

                                                    j = j + 1;
                                                    break;
                                                }

                                                //for Hdfc code only
                                                string cellHeader = GetColumnName(table.Cells[j].MaxX);
                                                DateTime dateTime;
                                                // A non-date cell that falls in the Date span after
                                                // this row's date is already set is appended to this
                                                // row's Narration instead of overwriting the date;
                                                // both branches move j on by one cell.
                                                if ("Date".Equals(cellHeader) && !string.IsNullOrWhiteSpace(dataRow[cellHeader].ToString()) && !DateTime.TryParse(cellData, out dateTime))
                                                {
                                                    //concate Narration from the last row
                                                    DataRow lastRow = dataRow;
                                                    lastRow["Narration"] = lastRow["Narration"]?.ToString() + cellData;

                                                    j = j + 1;
                                                }
                                                else
                                                {
                                                    // A later cell mapped to the same header overwrites
                                                    // the earlier value in this row.
                                                    dataRow[cellHeader] = cellData;

                                                    if (isEmpty && !string.IsNullOrWhiteSpace(dataRow[cellHeader].ToString()))
                                                    {
                                                        isEmpty = false;
                                                    }

                                                    j++;
                                                }
                                            }
                                            // Offsets the outer loop's j++, since the column loop
                                            // already left j on the next unread cell.
                                            j--;

                                            // Only rows with some non-blank value are added; the
                                            // logged row counter restarts on each page.
                                            if (!isEmpty)
                                            {
                                                this._logger.Info(string.Format("Adding row number {0} for page number {1}.", ++rowCount, pageNumber));
                                                dataTable.Rows.Add(dataRow);
                                            }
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
                this._logger.Error("Exception while getting datatable for hdfc pdf file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
