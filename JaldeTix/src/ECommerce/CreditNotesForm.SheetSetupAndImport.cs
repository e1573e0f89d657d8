/*
 * Prepares the credit-note spreadsheet after a workbook loads and fills it from
 * CreditNotesEntities. The workbook-loaded handler makes the first worksheet active and sizes its
 * grid to fit the entities. It then runs a chain of setup steps, including date and decimal
 * validation on the data rows. Columns are found by header text: the first sheet row holds group
 * headers such as "Duties and Taxes" and "Sales", and the second holds field and ledger names;
 * zero-based scan positions become the one-based indices that Range expects. The column-index
 * fields are shared between methods, and tax or sales ledgers named in entities but absent from
 * the sheet can be inserted as new columns, whose indices reach the populate step as
 * name-to-column maps.
 */
using BusinessEntity;
using BusinessEntity.QuickBooks;
using BusinessLayer;
using log4net;
using log4net.Core;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.XlsIO;
using Utility;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace JaldeTix.ECommerce
{
    public partial class CreditNotesForm : Form
    {

        /// <summary>
        /// Adds date validation to the Invoice_Date and CN_Date cells of every grid row from
        /// actualDataStartRow down, so empty rows below the loaded data are covered too. A missing
        /// header shows an error and returns without throwing, so SetDataTypeOnSheet still runs the
        /// ledger step afterwards.
        /// </summary>
        private void SetInvoiceAndCreditNoteDateColumnDataType()
        {
            try
            {
                // RowCount is the grid size set by SetSheetMaxRowCount, not the used range, so
                // validation also reaches rows that are not yet filled.
                int rowCount = creditNotesSpreadSheet.ActiveGrid.RowCount;
                if (creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int totalColumns = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int columnIndex = 0; columnIndex < totalColumns; columnIndex++)
                {
                    // Rows[1] and Columns[columnIndex] are zero-based arrays, so this reads the
                    // second sheet row; the +1 below turns the position into the one-based column
                    // that Range takes. For example, Invoice_Date found at position 3 is column 4.
                    if ("Invoice_Date".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        invoiceDateColumnIndex = columnIndex + 1;
                    }
                    else if ("CN_Date".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        cnDateColumnIndex = columnIndex + 1;
                    }
                }

                // The scan sets these fields only on a match and does not clear them first, so
                // this -1 test reports a missing header only when no earlier scan or reset left a
                // column index in the field.
                if (invoiceDateColumnIndex == -1)
                {
                    ShowErrorMessage("Invoice_Date column does not exists.", showDetailException: true);
                    return;
                }

                if (cnDateColumnIndex == -1)
                {
                    ShowErrorMessage("CN_Date column does not exists.", showDetailException: true);
                    return;
                }
  
                // The bound includes rowCount because Range rows are one-based; if
                // actualDataStartRow were 3 and the grid had 100 rows, rows 3 through 100 would
                // get validation.
                for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                {
                    IDataValidation invoiceDateDataValidation = creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, invoiceDateColumnIndex].DataValidation;
                    invoiceDateDataValidation.AllowType = ExcelDataType.Date;
                    invoiceDateDataValidation.ErrorBoxText = "Only Date values are allowed.";
                    invoiceDateDataValidation.ErrorBoxTitle = "Error";
                    invoiceDateDataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                    invoiceDateDataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterThanOrEqual;
                    // The lower bound is serial 1 (the first spreadsheet date), so the comparison
                    // accepts any date; the rule serves to reject non-date input with the Stop
                    // error box.
                    invoiceDateDataValidation.FirstFormula = "1";
                    invoiceDateDataValidation.ShowPromptBox = true;

                    IDataValidation cnDateDataValidation = creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, cnDateColumnIndex].DataValidation;
                    cnDateDataValidation.AllowType = ExcelDataType.Date;
                    cnDateDataValidation.ErrorBoxText = "Only Date values are allowed.";
                    cnDateDataValidation.ErrorBoxTitle = "Error";
                    cnDateDataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                    cnDateDataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterThanOrEqual;
                    cnDateDataValidation.FirstFormula = "1";
                    cnDateDataValidation.ShowPromptBox = true;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting invoice and dn date column data type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Adds decimal validation to every column after Narration up to and including Total, for
        /// each grid row from actualDataStartRow down. Narration and Total are located by header
        /// text in the second sheet row, and a missing header is handled the same way as in the
        /// date step.
        /// </summary>
        private void SetLedgersColumnDataType()
        {
            try
            {
                int rowCount = creditNotesSpreadSheet.ActiveGrid.RowCount;
                if (creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int totalColumns = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int columnIndex = 0; columnIndex < totalColumns; columnIndex++)
                {
                    // Two independent ifs rather than else-if, so each column is tested against
                    // both headers; if a header appears twice, the rightmost match wins.
                    if ("Total".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        totalColumnIndex = columnIndex + 1;
                    }

                    if ("Narration".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        narrationColumnIndex = columnIndex + 1;
                    }
                }

                // Narration is checked first, so when both headers are missing only the Narration
                // message is shown.
                if (narrationColumnIndex == -1)
                {
                    ShowErrorMessage("Narration column does not exists.", showDetailException: true);
                    return;
                }

                if (totalColumnIndex == -1)
                {
                    ShowErrorMessage("Total column does not exists.", showDetailException: true);
                    return;
                }

                // Example: Narration at column 10 and Total at 15 give columns 11 to 15, Total
                // included. If Total lies left of Narration, the loop runs zero times and no
                // column gets validation.
                for (int columnIndex = narrationColumnIndex + 1; columnIndex <= totalColumnIndex; columnIndex++)
                {
                    for (int rowIndex = actualDataStartRow; rowIndex < rowCount + 1; rowIndex++)
                    {
                        IDataValidation ledgerDataValidation = creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DataValidation;
                        ledgerDataValidation.AllowType = ExcelDataType.Decimal;
                        ledgerDataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        ledgerDataValidation.ErrorBoxTitle = "Error";
                        ledgerDataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        ledgerDataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterThanOrEqual;
                        // With decimal.MinValue as the lower bound the comparison admits every
                        // decimal, so the rule only rejects non-numeric input with the Stop box;
                        // the bound text comes from ToString() in the current culture.
                        ledgerDataValidation.FirstFormula = decimal.MinValue.ToString();
                        ledgerDataValidation.ShowPromptBox = true;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting ledger columns data type. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Runs the date step before the ledger step. Both log and rethrow, and this method
        /// rethrows in turn, so a failure reaches the workbook-loaded handler's catch.
        /// </summary>
        private void SetDataTypeOnSheet()
        {
            try
            {
                // An empty grid skips both steps, since their row loops would have nothing to
                // cover.
                if (creditNotesSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    SetInvoiceAndCreditNoteDateColumnDataType();
                    SetLedgersColumnDataType();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting data type on sheet. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns the grid row count the entities need: the entity count plus ten spare rows when
        /// there are more entities than DefaultRowCount, otherwise DefaultRowCount. For example,
        /// with a DefaultRowCount of 100, 250 entities give 260 and 40 entities give 100. A null or
        /// empty CreditNotesEntities falls back to DefaultRowCount.
        /// </summary>
        private int GetMaxRowCount()
        {
            try
            {
                if (CreditNotesEntities != null && CreditNotesEntities.Any() && CreditNotesEntities.Count() > creditNotesSpreadSheet.DefaultRowCount)
                {
                    return CreditNotesEntities.Count() + 10;
                }

                return creditNotesSpreadSheet.DefaultRowCount;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting max row count. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Applies GetMaxRowCount to the first worksheet's grid, looked up by sheet name, and to
        /// the active grid; the workbook-loaded handler makes the first worksheet active just
        /// before calling this. Nothing changes when the workbook has no worksheets.
        /// </summary>
        private void SetSheetMaxRowCount()
        {
            try
            {
                if (creditNotesSpreadSheet.Workbook != null && creditNotesSpreadSheet.Workbook.Worksheets != null && creditNotesSpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    IWorksheet sheet = creditNotesSpreadSheet.Workbook.Worksheets[0];
                    int rowCount = GetMaxRowCount();
                    creditNotesSpreadSheet.GridCollection[sheet.Name].RowCount = rowCount;
                    creditNotesSpreadSheet.ActiveGrid.RowCount = rowCount;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting sheet max row count. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Runs when the spreadsheet control finishes loading a workbook. The grid is sized first
        /// because the validation steps read ActiveGrid.RowCount to decide how many rows to cover.
        /// </summary>
        private void creditNotesSpreadSheet_WorkbookLoaded(object sender, Syncfusion.Windows.Forms.Spreadsheet.Helpers.WorkbookLoadedEventArgs args)
        {
            try
            {
                if (creditNotesSpreadSheet.Workbook != null && creditNotesSpreadSheet.Workbook.Worksheets != null && creditNotesSpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    creditNotesSpreadSheet.ActiveSheet = creditNotesSpreadSheet.Workbook.Worksheets[0];
                    SetSheetMaxRowCount();
                }
                // The setup chain runs only when the event reports at least one grid; with none,
                // the sheet is sized but gets no validation, formats, events or imported data.
                if (args.GridCollection != null && args.GridCollection.Count > 0)
                {
                    ResetStatusColumnBackColor();
                    SetDataTypeOnSheet();
                    SetCellEvents();
                    SetNumberFormat();
                    LoadCreditNotesEntities();
                }
            }
            catch (Exception e)
            {
                // Every step above logs and rethrows, so the first failure skips the remaining
                // steps and ends up here. It is logged and shown to the user without being
                // rethrown out of the event.
                string msg = "Excetpion while handling workbook loaded event. Exception: " + ExceptionUtility.GetExceptionDetail(e);
                _logger.Error(msg);
                ShowErrorMessage(msg, showDetailException: false);
            }
        }

        /// <summary>
        /// Inserts one column for each tax ledger that entities name but the sheet lacks. Each new
        /// column gets a "Duties and Taxes" group header in row 1, the ledger name in row 2, and
        /// cell styles copied from its left neighbour. Returns a map from each inserted ledger name
        /// to its one-based column; ledgers already in the sheet are not in it. An empty used range
        /// returns an empty map without inserting.
        /// </summary>
        private Dictionary<string, int> AddMissingTaxLedgerColumns()
        {
            try
            {
                Dictionary<string, int> taxLedgersNamesAndIndexes = new Dictionary<string, int>();
                List<string> missingNamesOfTaxLedgers = GetMissingTaxLedgerColumns();

                int rowCount = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rowCount == 0)
                {
                    return taxLedgersNamesAndIndexes;
                }

                // The insertion point is the column just after the last "Duties and Taxes" column,
                // or after the last used column when there is none.
                int taxLedgerStartColumnIndex = GetLastTaxLedgerIndex();
                // Example: with no tax group header and 12 used columns, the first new tax column
                // is inserted at 13.
                if (taxLedgerStartColumnIndex == 0)
                {
                    taxLedgerStartColumnIndex = creditNotesSpreadSheet.ActiveSheet.UsedRange.Columns.Count() + 1;
                }
                foreach (string missingTaxLedgerName in missingNamesOfTaxLedgers)
                {
                    // InsertColumn shifts this column and everything to its right one place
                    // further right. Any column index found before this call at or beyond the
                    // insertion point is one too low afterwards, including entries in a map
                    // returned earlier by AddMissingSalesLedgerColumns.
                    creditNotesSpreadSheet.ActiveSheet.InsertColumn(taxLedgerStartColumnIndex);
                    //Set Duties and Taxes Header
                    creditNotesSpreadSheet.ActiveSheet.Range[1, taxLedgerStartColumnIndex].CellStyle = creditNotesSpreadSheet.ActiveSheet.Range[1, taxLedgerStartColumnIndex - 1].CellStyle;
                    creditNotesSpreadSheet.ActiveSheet.Range[1, taxLedgerStartColumnIndex].Value = "Duties and Taxes";
                    creditNotesSpreadSheet.ActiveGrid.InvalidateCell(1, taxLedgerStartColumnIndex);
                    //Set Tax Ledger Name
                    creditNotesSpreadSheet.ActiveSheet.Range[2, taxLedgerStartColumnIndex].CellStyle = creditNotesSpreadSheet.ActiveSheet.Range[2, taxLedgerStartColumnIndex - 1].CellStyle;
                    creditNotesSpreadSheet.ActiveSheet.Range[2, taxLedgerStartColumnIndex].Value = missingTaxLedgerName;
                    creditNotesSpreadSheet.ActiveGrid.InvalidateCell(2, taxLedgerStartColumnIndex);

                    // Covers every used row, rows 1 and 2 included, so the new column takes on its
                    // neighbour's styling all the way down.
                    for (int rowIndex = 1; rowIndex <= rowCount; rowIndex++)
                    {
                        creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, taxLedgerStartColumnIndex].CellStyle = creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, taxLedgerStartColumnIndex - 1].CellStyle;
                    }

                    taxLedgersNamesAndIndexes[missingTaxLedgerName] = taxLedgerStartColumnIndex;
                    // Each next ledger goes one column further right, keeping list order: starting
                    // at 8 with missing ledgers A then B, the map becomes A at 8 and B at 9.
                    taxLedgerStartColumnIndex = taxLedgerStartColumnIndex + 1;
                }
                return taxLedgersNamesAndIndexes;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding missing Sales ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Inserts the missing sales ledger columns the same way as the tax variant, with a "Sales"
        /// group header instead. Returns the map from each inserted name to its one-based column.
        /// </summary>
        private Dictionary<string, int> AddMissingSalesLedgerColumns()
        {
            try
            {
                Dictionary<string, int> salesLedgerNamesAndIndexes = new Dictionary<string, int>();
                List<string> missingSalesLedgerColumns = GetMissingSalesLedgerColumns();

                int rowCount = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rowCount == 0)
                {
                    return salesLedgerNamesAndIndexes;
                }

                // Example: "Sales" headers at columns 6 and 7 make this 8, so the first missing
                // sales ledger lands immediately after them.
                int salesLedgerStartColumnIndex = GetLastSalesLedgerIndex();
                foreach (string missingSalesLedgerName in missingSalesLedgerColumns)
                {
                    creditNotesSpreadSheet.ActiveSheet.InsertColumn(salesLedgerStartColumnIndex);
                    //Set Sales Header
                    creditNotesSpreadSheet.ActiveSheet.Range[1, salesLedgerStartColumnIndex].CellStyle = creditNotesSpreadSheet.ActiveSheet.Range[1, salesLedgerStartColumnIndex - 1].CellStyle;
                    creditNotesSpreadSheet.ActiveSheet.Range[1, salesLedgerStartColumnIndex].Value = "Sales";
                    creditNotesSpreadSheet.ActiveGrid.InvalidateCell(1, salesLedgerStartColumnIndex);
                    //Set Sales Ledger Name
                    creditNotesSpreadSheet.ActiveSheet.Range[2, salesLedgerStartColumnIndex].CellStyle = creditNotesSpreadSheet.ActiveSheet.Range[2, salesLedgerStartColumnIndex - 1].CellStyle;
                    creditNotesSpreadSheet.ActiveSheet.Range[2, salesLedgerStartColumnIndex].Value = missingSalesLedgerName;
                    creditNotesSpreadSheet.ActiveGrid.InvalidateCell(2, salesLedgerStartColumnIndex);

                    for (int rowIndex = 1; rowIndex <= rowCount; rowIndex++)
                    {
                        creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, salesLedgerStartColumnIndex].CellStyle = creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, salesLedgerStartColumnIndex - 1].CellStyle;
                    }

                    salesLedgerNamesAndIndexes[missingSalesLedgerName] = salesLedgerStartColumnIndex;
                    salesLedgerStartColumnIndex = salesLedgerStartColumnIndex + 1;
                }
                return salesLedgerNamesAndIndexes;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding missing Sales ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Collects the distinct, non-blank tax names across all entities that have no column under
        /// a "Duties and Taxes" header, in first-seen order. A null entity or a null or empty
        /// TaxEntities list is skipped. A null CreditNotesEntities makes the foreach throw, and
        /// that exception is logged and rethrown.
        /// </summary>
        private List<string> GetMissingTaxLedgerColumns()
        {
            try
            {
                List<string> existingTaxLedgers = GetTaxColumnsInSheet().Keys.ToList();
 
                List<string> missingNamesOfTaxLedgers = new List<string>();
                foreach (CreditNotesEntity salesEntity in CreditNotesEntities)
                {
                    if (salesEntity != null && salesEntity.TaxEntities != null && salesEntity.TaxEntities.Any())
                    {
                        foreach (TaxEntity taxEntity in salesEntity.TaxEntities)
                        {
                            // Names are compared with default string equality through
                            // List.Contains, so names differing only in case or spacing get
                            // separate columns.
                            if (taxEntity != null && !string.IsNullOrWhiteSpace(taxEntity.TaxName) && !existingTaxLedgers.Contains(taxEntity.TaxName) && !missingNamesOfTaxLedgers.Contains(taxEntity.TaxName))
                            {
                                missingNamesOfTaxLedgers.Add(taxEntity.TaxName);
                            }
                        }
                    }
                }

                return missingNamesOfTaxLedgers;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting missing tax ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Maps the row-2 ledger name to its one-based column for every column whose row-1 header
        /// is "Duties and Taxes". If two such columns share a name, the rightmost wins.
        /// </summary>
        private Dictionary<string, int> GetTaxColumnsInSheet()
        {
            try
            {
                Dictionary<string, int> existingTaxLedgerNameAndIndex = new Dictionary<string, int>();

                int rowCount = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rowCount == 0)
                {
                    return existingTaxLedgerNameAndIndex;
                }

                int totalColumns = creditNotesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int columnIndex = 0; columnIndex < totalColumns; columnIndex++)
                {
                    if ("Duties and Taxes".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[0].Columns[columnIndex].DisplayText))
                    {
                        existingTaxLedgerNameAndIndex[creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText] = columnIndex + 1;
                    }
                }

                return existingTaxLedgerNameAndIndex;
            }
            catch (Exception ex)
            {
                _logger.Error("Excetpion while lgetting all tax columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Same scan as GetTaxColumnsInSheet, but for columns under a "Sales" header in row 1.
        /// </summary>
        private Dictionary<string, int> GetSalesColumnsInSheet()
        {
            try
            {
                Dictionary<string, int> existingSalesLedgerNameAndIndex = new Dictionary<string, int>();

                int rowCount = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rowCount == 0)
                {
                    return existingSalesLedgerNameAndIndex;
                }

                int totalColumns = creditNotesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int columnIndex = 0; columnIndex < totalColumns; columnIndex++)
                {
                    if ("Sales".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[0].Columns[columnIndex].DisplayText))
                    {
                        existingSalesLedgerNameAndIndex[creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText] = columnIndex + 1;
                    }
                }

                return existingSalesLedgerNameAndIndex;
            }
            catch (Exception ex)
            {
                _logger.Error("Excetpion while lgetting all sales columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Collects the distinct, non-blank sales ledger names across all entities that have no
        /// existing "Sales" column, in first-seen order. Only null entities are skipped:
        /// SalesLedgerEntities is enumerated without a null check, so every non-null entity needs a
        /// non-null list.
        /// </summary>
        private List<string> GetMissingSalesLedgerColumns()
        {
            try
            {
                List<string> existingSalesLedgers = GetSalesColumnsInSheet().Keys.ToList();

                List<string> missingSalesLedgerColumns = new List<string>();
                foreach (CreditNotesEntity salesEntity in CreditNotesEntities)
                {
                    if (salesEntity != null)
                    {
                        foreach (SalesLedgerEntity salesLedger in salesEntity.SalesLedgerEntities)
                        {
                            if (salesLedger != null && !string.IsNullOrWhiteSpace(salesLedger.SalesLedgerName) && !existingSalesLedgers.Contains(salesLedger.SalesLedgerName) && !missingSalesLedgerColumns.Contains(salesLedger.SalesLedgerName))
                            {
                                missingSalesLedgerColumns.Add(salesLedger.SalesLedgerName);
                            }
                        }
                    }
                }

                return missingSalesLedgerColumns;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting missing sales ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns the one-based column just after the rightmost "Duties and Taxes" header.
        /// Example: headers at zero-based positions 5 and 6 set lastColumnIndex to 7, so 8 is
        /// returned. With no such header the result is 0; with an empty used range it is -1,
        /// because that early return skips the + 1.
        /// </summary>
        private int GetLastTaxLedgerIndex()
        {
            try
            {
                int lastColumnIndex = -1;
                int totalRows = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (totalRows == 0)
                {
                    return lastColumnIndex;
                }

                int totalColumns = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int columnIndex = 0; columnIndex < totalColumns; columnIndex++)
                {
                    if ("Duties and Taxes".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[0].Columns[columnIndex].DisplayText))
                    {
                        lastColumnIndex = columnIndex + 1;
                    }
                }

                return lastColumnIndex + 1;
            }
            catch (Exception ex)
            {
                _logger.Error("Excpetion while getting last tax ledger index. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Same as GetLastTaxLedgerIndex but for "Sales" headers: the column after the rightmost
        /// one, 0 when there is none, and -1 for an empty used range.
        /// </summary>
        private int GetLastSalesLedgerIndex()
        {
            try
            {
                int lastColumnIndex = -1;
                int totalRows = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (totalRows == 0)
                {
                    return lastColumnIndex;
                }

                int totalColumns = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int columnIndex = 0; columnIndex < totalColumns; columnIndex++)
                {
                    if ("Sales".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[0].Columns[columnIndex].DisplayText))
                    {
                        lastColumnIndex = columnIndex + 1;
                    }
                }

                return lastColumnIndex + 1;
            }
            catch (Exception ex)
            {
                _logger.Error("Excpetion while getting last tax ledger index. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Writes one sheet row per entity, starting at actualDataStartRow, into the columns found
        /// by header text and the ledger columns given by the two maps. Every TaxName and
        /// SalesLedgerName in the entities must be a key in the matching map; otherwise the
        /// dictionary lookup throws KeyNotFoundException, which is logged and rethrown.
        /// </summary>
        private void PopulateCreditNotesFromImportedData(Dictionary<string, int> taxLedgersNamesAndIndexes, Dictionary<string, int> salesLedgerNamesAndIndexes)
        {
            try
            {
                int rowCount = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (rowCount == 0)
                {
                    return;
                }

                // The indices are cleared and found again here so they match the sheet as it now
                // stands, after any column insertions that shifted them.
                creditNoteChildVoucherTypeColumnIndex = -1;
                invoiceDateColumnIndex = -1;
                invoiceNumberColumnIndex = -1;
                customerNameColumnIndex = -1;
                customerGstInColumnIndex = -1;
                placeOfSupplyColumnIndex = -1;
                narrationColumnIndex = -1;
                totalColumnIndex = -1;
                creditNoteNumberColumnIndex = -1;
                creditNoteDateColumnIndex = -1;
                natureOfReturnColumnIndex = -1;

                int totalColumns = creditNotesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                // An else-if chain, so a header fills at most one field; a header that appears
                // twice leaves the rightmost column in its field.
                for (int columnIndex = 0; columnIndex < totalColumns; columnIndex++)
                {
                    if ("Voucher_Type".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        creditNoteChildVoucherTypeColumnIndex = columnIndex + 1;
                    }
                    else if ("Invoice_Date".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        invoiceDateColumnIndex = columnIndex + 1;
                    }
                    else if ("Invoice_Number".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        invoiceNumberColumnIndex = columnIndex + 1;
                    }
                    else if ("Nature_of_Return".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        natureOfReturnColumnIndex = columnIndex + 1;
                    }
                    else if ("Customer_Name".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        customerNameColumnIndex = columnIndex + 1;
                    }
                    else if ("Customer_GSTIN".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        customerGstInColumnIndex = columnIndex + 1;
                    }
                    else if ("Place_of_Supply".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        placeOfSupplyColumnIndex = columnIndex + 1;
                    }
                    else if ("Narration".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        narrationColumnIndex = columnIndex + 1;
                    }
                    else if ("Total".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        totalColumnIndex = columnIndex + 1;
                    }
                    else if ("CN_Date".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        creditNoteDateColumnIndex = columnIndex + 1;
                    }
                    else if ("CN_Number".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[columnIndex].DisplayText))
                    {
                        creditNoteNumberColumnIndex = columnIndex + 1;
                    }
                }

                // If any of these eleven headers is missing, no row is written and the method
                // returns silently, without an error message.
                if (creditNoteChildVoucherTypeColumnIndex != -1 &&
                    invoiceDateColumnIndex != -1 &&
                    invoiceNumberColumnIndex != -1 &&
                    customerNameColumnIndex != -1 &&
                    customerGstInColumnIndex != -1 &&
                    placeOfSupplyColumnIndex != -1 &&
                    narrationColumnIndex != -1 &&
                    totalColumnIndex != -1 &&
                    creditNoteNumberColumnIndex != -1 &&
                    creditNoteDateColumnIndex != -1 &&
                    natureOfReturnColumnIndex != -1)
                {
                    int rowIndex = actualDataStartRow;

                    // Each entity must be non-null, because its properties are read without a
                    // check here, unlike in the missing-ledger scans.
                    foreach (CreditNotesEntity cnEntity in CreditNotesEntities)
                    {
                        creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, creditNoteChildVoucherTypeColumnIndex].Value = cnEntity.VoucherType ?? string.Empty;
                        // Each written cell is invalidated so the grid repaints it with the new
                        // value.
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, creditNoteChildVoucherTypeColumnIndex);

                        // Dates are written as text in dd-MMM-yy form, using the current culture's
                        // month abbreviations; a null date becomes an empty string.
                        creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, invoiceDateColumnIndex].Value = cnEntity.InvoiceDate?.ToString("dd-MMM-yy") ?? string.Empty;
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, invoiceDateColumnIndex);

                        creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, creditNoteDateColumnIndex].Value = cnEntity.CreditNoteDate?.ToString("dd-MMM-yy") ?? string.Empty;
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, creditNoteDateColumnIndex);

                        creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, invoiceNumberColumnIndex].Value = cnEntity.InvoiceNumber ?? string.Empty;
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, invoiceNumberColumnIndex);

                        creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, creditNoteNumberColumnIndex].Value = cnEntity.CreditNoteNumber ?? string.Empty;
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, creditNoteNumberColumnIndex);

                        creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].Value = cnEntity.CustomerName ?? string.Empty;
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerNameColumnIndex);

                        creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value = cnEntity.CustomerGstIn ?? string.Empty;
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerGstInColumnIndex);

                        creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = cnEntity.PlaceOfSupply ?? string.Empty;
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);

                        creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, narrationColumnIndex].Value = cnEntity.Narration ?? string.Empty;
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, narrationColumnIndex);

                        creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, natureOfReturnColumnIndex].Value = cnEntity.NatureOfReturn ?? string.Empty;
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, natureOfReturnColumnIndex);

                        // A null TaxEntities is treated as empty, but SalesLedgerEntities below
                        // has no such fallback.
                        foreach (TaxEntity taxEntity in cnEntity.TaxEntities ?? Enumerable.Empty<TaxEntity>())
                        {
                            // The lookup uses the name exactly as stored, and a null name makes
                            // the dictionary lookup throw.
                            int dynamicTaxLedgerColumnIndex = taxLedgersNamesAndIndexes[taxEntity.TaxName];
                            // Amounts are written as the text their ToString() returns.
                            creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, dynamicTaxLedgerColumnIndex].Value = taxEntity.TaxAmount.ToString() ?? string.Empty;
                            creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, dynamicTaxLedgerColumnIndex);
                        }

                        foreach (SalesLedgerEntity salesEntity in cnEntity.SalesLedgerEntities)
                        {
                            int dynamicSalesLedgerColumnIndex = salesLedgerNamesAndIndexes[salesEntity.SalesLedgerName];
                            creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, dynamicSalesLedgerColumnIndex].Value = salesEntity.Amount.ToString() ?? string.Empty;
                            creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, dynamicSalesLedgerColumnIndex);
                        }

                        creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].Value = cnEntity.TotalAmount.ToString() ?? string.Empty;
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);

                        // One row per entity in enumeration order, so the entity at zero-based
                        // position k lands on row actualDataStartRow + k.
                        rowIndex++;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating sales with inventory from imported data. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
