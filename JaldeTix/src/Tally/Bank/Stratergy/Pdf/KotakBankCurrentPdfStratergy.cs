/*
 * Turns a Kotak Bank current-account PDF statement into BankStatementEntity objects.
 * GetDataTableForKotakBankFile reads the page-1 header to build both the DataTable columns and
 * KotakBankPdfColumns, a list of horizontal ranges. It then places each later cell into a column
 * by its right edge through GetColumnName, not by cell position. Only the tallest detected region
 * on each page is read. Once a "Statement Summary" cell appears, reading stops for the rest of the
 * document. GetBankStatementEntities drops the table's first row and maps the rest to entities,
 * filtered by the start date.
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
    public class KotakBankCurrentPdfStratergy : IBankPdfStratergy
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private BankStatementImportSettings BankStatementImportSettings { get; }

        /// <summary>
        /// Header columns in left-to-right order with their x ranges. The list is filled while
        /// reading the page-1 header and searched in order by GetColumnName.
        /// </summary>
        List<KotakBankPdfColumn> KotakBankPdfColumns = new List<KotakBankPdfColumn>();

        /// <summary>
        /// MinX and MaxX bound a column horizontally. Each column's MaxX is the MinX of the next
        /// header cell, and the last column's MaxX is the table's right edge.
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

        public KotakBankCurrentPdfStratergy(BankStatementImportSettings bankStatementImportSettings)
        {
            BankStatementImportSettings = bankStatementImportSettings;
        }

        /// <summary>
        /// Reads columns by the exact header texts Date, Particulars, Chq./Ref. No, Withdrawal and
        /// Deposit, with line breaks removed.
        /// </summary>
        public List<BankStatementEntity> GetBankStatementEntities(string bankStatementFilePath)
        {
            try
            {
                DataTable kotakBankTable = GetDataTableForKotakBankFile(bankStatementFilePath);
                // The first row of the table is removed before mapping. On an empty table nothing
                // is removed.
                if (kotakBankTable.Rows.Count > 0)
                {
                    kotakBankTable.Rows.RemoveAt(0);
                }
                List<BankStatementEntity> bankStatementEntities = new List<BankStatementEntity>();

                foreach (DataRow dataRow in kotakBankTable.Rows)
                {
                    BankStatementEntity bankStatementEntity = new BankStatementEntity();

                    // A blank Date ends the loop, and rows after it are not imported.
                    if (string.IsNullOrWhiteSpace(dataRow["Date"].ToString()))
                    {
                        _logger.Info("Reach end of the indus file for processing.");
                        break;
                    }

                    // Date text that the current culture cannot read makes Convert.ToDateTime
                    // throw, which the catch logs and rethrows.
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

                        string instrumentNo = dataRow["Chq./Ref. No"].ToString();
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

                        if (!string.IsNullOrWhiteSpace(dataRow["Withdrawal"].ToString()))
                        {
                            // A failed TryParse leaves withdraw at 0, so the row is imported with
                            // a zero withdrawal after the warning.
                            if (!decimal.TryParse(dataRow["Withdrawal"].ToString(), out var withdraw))
                            {
                                _logger.Warn($"Amount could not be read, so it is taken as zero. Value: {dataRow["Withdrawal"]}");
                            }
                            bankStatementEntity.Withdrawal = withdraw;
                        }

                        if (!string.IsNullOrWhiteSpace(dataRow["Deposit"].ToString()))
                        {
                            if (!decimal.TryParse(dataRow["Deposit"].ToString(), out var deposit))
                            {
                                _logger.Warn($"Amount could not be read, so it is taken as zero. Value: {dataRow["Deposit"]}");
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

        private DataTable GetDataTableForKotakBankFile(string bankStatementFilePath)
        {
            try
            {
                DataTable kotakTable = new DataTable();
                // isTableCompleted is set when a "Statement Summary" cell is met. It stops every
                // remaining table, region and page from being read.
                bool isTableCompleted = false;
                string filePath = bankStatementFilePath;
                using (PdfDocument document = PdfDocument.Open(filePath, new ParsingOptions() { ClipPaths = true }))
                {
                    int totalPages = document.NumberOfPages;
                    for (int i = 1; i <= totalPages; i++)
                    {
                        _logger.Info($"Page Number: {i}");
                        // rowCount restarts on each page and only numbers the log lines.
                        int rowCount = 0;

                        PageArea page = ObjectExtractor.Extract(document, i);

                        // detect canidate table zones
                        IDetectionAlgorithm detector = new SimpleNurminenDetectionAlgorithm();
                        var regions = detector.Detect(page);
                        IExtractionAlgorithm ea = new BasicExtractionAlgorithm();

                        // Sorting by height makes the one region read below the tallest on the
                        // page.
                        regions = regions.OrderByDescending(r => r.Height).ToList();
                        for (int regionNumber = 0; regionNumber < regions.Count; regionNumber++)
                        {
                            //Only take first extraction as second one is having duplicate rows which needs to merge with particulars of first rows.
                            if(regionNumber >= 1)
                            {
                                break;
                            }

                            TableRectangle region = regions[regionNumber];

                            if (isTableCompleted)
                            {
                                break;
                            }

                            foreach (Table pdfTable in ea.Extract(page.GetArea(region.BoundingBox)))
                            {
                                if (isTableCompleted)
                                {
                                    break;
                                }

                                // cellNumber walks the table's Cells list in order. The data
                                // branch below consumes one cell per DataTable column and advances
                                // cellNumber itself, so each pass of this loop reads one row.
                                for (int cellNumber = 0; cellNumber < pdfTable.Cells.Count; cellNumber++)
                                {
                                    // While page 1's header is incomplete, each cell becomes a
                                    // column named by its text, up to the table's column count.
                                    if (i == 1 && kotakTable.Columns.Count < pdfTable.ColumnCount)
                                    {
                                        string text = pdfTable.Cells[cellNumber].GetText();
                                        text = text.Replace("\r", string.Empty);
                                        text = text.Replace("\n", string.Empty);
                                        kotakTable.Columns.Add(text);

                                        if(cellNumber == 0)
                                        {
                                            // Each later header cell closes the previous range at
                                            // its own MinX. With header cells starting at x 50,
                                            // 120 and 300 in a table spanning 40 to 500, the
                                            // ranges become 40 to 120, 120 to 300 and 300 to 500.
                                            KotakBankPdfColumns.Add(new KotakBankPdfColumn(text, pdfTable.MinX, 0));
                                        }
                                        else if(cellNumber == pdfTable.ColumnCount - 1)
                                        {
                                            // The last header cell closes the previous range and
                                            // opens the final one, which runs to the table's right
                                            // edge.
                                            double lastColumnMaxX = pdfTable.Cells[cellNumber].MinX;
                                            KotakBankPdfColumns[cellNumber - 1].MaxX = lastColumnMaxX;
                                            KotakBankPdfColumns.Add(new KotakBankPdfColumn(text, lastColumnMaxX,
                                                pdfTable.MaxX));
                                        }
                                        else
                                        {
                                            double currentColumnMaxX = pdfTable.Cells[cellNumber].MinX;
                                            
                                            KotakBankPdfColumns[cellNumber - 1].MaxX = currentColumnMaxX;

                                            KotakBankPdfColumns.Add(new KotakBankPdfColumn(text,
                                                pdfTable.Cells[cellNumber].MinX, 0));
                                        }
                                    }
                                    else
                                    {
                                        DataRow dataRow = kotakTable.NewRow();
                                        bool isRowEmpty = true;
                                        for (int columnNumber = 0; columnNumber < kotakTable.Columns.Count; columnNumber++)
                                        {
                                            // Running out of cells part-way through a row ends the
                                            // row with what it has.
                                            if (cellNumber >= pdfTable.Cells.Count)
                                            {
                                                cellNumber += 1;
                                                break;
                                            }

                                            string text = pdfTable.Cells[cellNumber].GetText();
                                            text = text.Replace("\r", string.Empty);
                                            text = text.Replace("\n", string.Empty);

                                            // The text "Statement Summary" anywhere ends the
                                            // table. cellNumber jumps past the end, and
                                            // isTableCompleted stops everything after.
                                            if ("Statement Summary".Equals(text))
                                            {
                                                cellNumber = pdfTable.Cells.Count;
                                                isTableCompleted = true;
                                                break;
                                            }

                                            // A row starts only at a cell whose text is a date. A
                                            // non-date cell in the first slot is consumed alone,
                                            // and the next pass tries the following cell.
                                            if (columnNumber == 0 &&
                                                !DateTime.TryParse(text,
                                                    out var parsedDateTime))
                                            {
                                                cellNumber += 1;
                                                break;
                                            }

                                            // The target column comes from the cell's right edge,
                                            // not its place in the row, so a row with a missing
                                            // cell still puts later values under the headings
                                            // their positions fall in.
                                            string columnName =
                                                GetColumnName(pdfTable.Cells[cellNumber].MaxX);

                                            // The first text placed in a column is kept. A later
                                            // cell mapping to the same column is not written, but
                                            // it still uses one of this row's slots.
                                            if (string.IsNullOrWhiteSpace(dataRow[columnName].ToString()))
                                            {
                                                dataRow[columnName] = text;
                                            }

                                            if (isRowEmpty && !string.IsNullOrWhiteSpace(dataRow[columnName].ToString()))
                                            {
                                                isRowEmpty = false;
                                            }

                                            cellNumber += 1;
                                        }
                                        // Steps back one cell so that the outer loop's increment
                                        // lands on the next unread cell. A five-cell row starting
                                        // at 10 leaves cellNumber at 15, 14 here, and 15 after the
                                        // increment.
                                        cellNumber -= 1;
                                        if (!isRowEmpty)
                                        {
                                            _logger.Info($"Adding row number {++rowCount} for page number {i}.");
                                            kotakTable.Rows.Add(dataRow);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return kotakTable;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting datatable for kotak bank pdf file. Exception: " +
                    ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns the first column whose MaxX is at or to the right of x. With ranges ending at
        /// 120, 300 and 500, x = 120 gives the first column, 250 the second, and 510 throws. MinX
        /// is not checked.
        /// </summary>
        private string GetColumnName(double x)
        {
            try
            {
                foreach (var kotakBankPdfColumn in KotakBankPdfColumns)
                {
                    if(x <= kotakBankPdfColumn.MaxX)
                    {
                        return kotakBankPdfColumn.ColumnName;
                    }
                }

                throw new Exception(string.Format("No Column Name found for position x: {0}", x));
            }
            catch (Exception)
            {
                _logger.Error(string.Format("Exception while getting column name for double x: {0}", x));
                throw;
            }
        }
    }
}
