/*
 * Writes the form's credit-note entities into a Syncfusion spreadsheet template: it adds columns
 * for sales and tax ledgers the template lacks and deletes ledger columns that stay empty. The
 * workbook-loaded event drives the work in order: it selects the first worksheet, puts date and
 * decimal entry rules on the data rows, then imports. Columns are found by header text: sheet row
 * 1 holds group names ("Sales", "Duties and Taxes") and sheet row 2 holds field or ledger names,
 * and the positions found are kept in shared index fields on the form, with -1 meaning not found.
 * Inserting or deleting a column shifts every column to its right, so positions are read again
 * after each change. Each helper logs and rethrows, and the event handler catches, logs and shows
 * the error.
 */
using BusinessEntity;
using BusinessEntity.QuickBooks;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.XlsIO;
using System.IO;
using BusinessLayer;
using ExcelDataUtility;
using PreProcessorLoader;
using Utility;
using log4net;

namespace JaldeTix
{
    public partial class CreditNotesForm : Form
    {

        /// <summary>
        /// Puts a Date entry rule on the Invoice_Date and CN_Date cells of every data row, from
        /// actualDataStartRow through the grid's RowCount. Both columns are found by their row-2
        /// header text.
        /// </summary>
        private void SetInvoiceAndCreditNoteDateColumnDataType()
        {
            try
            {
                //Get the total row count
                int totalRowCount = creditNotesSpreadSheet.ActiveGrid.RowCount;

                // With no used rows there is no header to search, so the sheet is left without
                // entry rules.
                if (creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }


                // Rows and Columns here are zero-based arrays, so Rows[1] is sheet row 2 and i + 1
                // turns array position i into the one-based column number that Range[row, col]
                // expects. If a header appears twice, the later column wins.
                int columnCount = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int i = 0; i < columnCount; i++)
                {
                    if ("Invoice_Date".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        invoiceDateColumnIndex = i + 1;
                    }
                    else if ("CN_Date".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        cnDateColumnIndex = i + 1;
                    }
                }

                // This check relies on the index field already holding -1 when the header is
                // absent, because the scan above only assigns on a match.
                if (invoiceDateColumnIndex == -1)
                {
                    ShowErrorMessage("Invoice_Date column does not exists.", true);
                    return;
                }

                if (cnDateColumnIndex == -1)
                {
                    ShowErrorMessage("CN_Date column does not exists.", true);
                    return;
                }

                // The bound is RowCount + 1 so the last grid row is included. With
                // actualDataStartRow 3 and RowCount 50, rows 3 to 50 get the rule.
                for (int row = actualDataStartRow; row < totalRowCount + 1; row++)
                {
                    IDataValidation companyNameValidation = creditNotesSpreadSheet.ActiveSheet.Range[row, invoiceDateColumnIndex].DataValidation;
                    companyNameValidation.AllowType = ExcelDataType.Date;
                    companyNameValidation.ErrorBoxText = "Only Date values are allowed.";
                    companyNameValidation.ErrorBoxTitle = "Error";
                    companyNameValidation.ErrorStyle = ExcelErrorStyle.Stop;
                    companyNameValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;

                    // A lower bound of serial 1 (the first spreadsheet date) with GreaterOrEqual
                    // accepts any date, so in effect the rule only checks that the value is a date.
                    companyNameValidation.FirstFormula = "1";
                    companyNameValidation.ShowPromptBox = true;

                    // The CN_Date cell gets the same Date rule and the same lower bound as the
                    // Invoice_Date cell in this row.
                    IDataValidation dnDateValidation = creditNotesSpreadSheet.ActiveSheet.Range[row, cnDateColumnIndex].DataValidation;
                    dnDateValidation.AllowType = ExcelDataType.Date;
                    dnDateValidation.ErrorBoxText = "Only Date values are allowed.";
                    dnDateValidation.ErrorBoxTitle = "Error";
                    dnDateValidation.ErrorStyle = ExcelErrorStyle.Stop;
                    dnDateValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;

                    dnDateValidation.FirstFormula = "1";
                    dnDateValidation.ShowPromptBox = true;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting invoice and dn date column data type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Puts a Decimal entry rule on every ledger amount column, meaning each column after
        /// Narration up to and including Total, for all data rows.
        /// </summary>
        private void SetLedgersColumnDataType()
        {
            try
            {
                //Get the total row count
                int totalRowCount = creditNotesSpreadSheet.ActiveGrid.RowCount;

                if (creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int columnCount = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int i = 0; i < columnCount; i++)
                {
                    if ("Total".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        totalColumnIndex = i + 1;
                    }
                    else if ("Narration".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        narrationColumnIndex = i + 1;
                    }
                }

                if (narrationColumnIndex == -1)
                {
                    ShowErrorMessage("Narration column does not exists.", true);
                    return;
                }

                if (totalColumnIndex == -1)
                {
                    ShowErrorMessage("Total column does not exists.", true);
                    return;
                }

                // The range starts just right of Narration and ends at Total itself. With
                // Narration at column 9 and Total at 14, columns 10 to 14 get the rule. If Total
                // sits left of Narration, no column is touched.
                for (int i = narrationColumnIndex + 1; i <= totalColumnIndex; i++)
                {
                    for (int row = actualDataStartRow; row < totalRowCount + 1; row++)
                    {
                        IDataValidation sheetForConfigDataValidation = creditNotesSpreadSheet.ActiveSheet.Range[row, i].DataValidation;
                        sheetForConfigDataValidation.AllowType = ExcelDataType.Decimal;
                        sheetForConfigDataValidation.ErrorBoxText = "Only Decimal Values are allowed.";
                        sheetForConfigDataValidation.ErrorBoxTitle = "Error";
                        sheetForConfigDataValidation.ErrorStyle = ExcelErrorStyle.Stop;
                        sheetForConfigDataValidation.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;

                        // The lower bound is the smallest decimal, so GreaterOrEqual accepts every
                        // decimal. In effect the rule only checks that the value is a decimal,
                        // which lets negative amounts through.
                        sheetForConfigDataValidation.FirstFormula = decimal.MinValue.ToString();
                        sheetForConfigDataValidation.ShowPromptBox = true;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting ledger columns data type. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }


        /// <summary>
        /// Runs the date rules and then the ledger rules, and only when the grid has rows. Each of
        /// the two calls searches the header row on its own.
        /// </summary>
        private void SetDataTypeOnSheet()
        {
            try
            {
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

        #region Events

        /// <summary>
        /// Runs once a workbook is loaded into the spreadsheet control. Any failure from the
        /// helpers below ends here, where it is logged and shown instead of being rethrown.
        /// </summary>
        private void creditNotesSpreadSheet_WorkbookLoaded(object sender, WorkbookLoadedEventArgs args)
        {
            try
            {
                // The first worksheet becomes active only when the workbook has at least one.
                // Every helper below works on ActiveSheet.
                if (creditNotesSpreadSheet.Workbook != null && creditNotesSpreadSheet.Workbook.Worksheets != null && creditNotesSpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    creditNotesSpreadSheet.ActiveSheet = creditNotesSpreadSheet.Workbook.Worksheets[0];

                    SetSheetMaxRowCount();
                }

                // The setup and import run when the grid collection has at least one grid.
                // They run in this order: reset colours, entry rules, cell events, number formats,
                // then the import.
                if (args.GridCollection != null && args.GridCollection.Count > 0)
                {
                    ResetStatusColumnBackColor();

                    SetDataTypeOnSheet();

                    SetCellEvents();

                    SetNumberFormat();

                    LoadCreditNotesEntities();
                }
            }
            catch (Exception ex)
            {
                string msg = "Excetpion while handling workbook loaded event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(msg);
                // The message shown includes the full exception detail, the same text that is
                // written to the log.
                ShowErrorMessage(msg, false);
            }
        }
        #endregion


        /// <summary>
        /// Inserts one column for each missing tax ledger right after the last "Duties and Taxes"
        /// column. Row 1 of each new column gets "Duties and Taxes" and row 2 gets the ledger name,
        /// and the method returns each new name mapped to its one-based column.
        /// </summary>
        private Dictionary<string, int> AddMissingTaxLedgerColumns()
        {
            try
            {
                Dictionary<string, int> missingTaxLedgerNameAndIndex = new Dictionary<string, int>();

                List<string> missingTaxLedgerColumns = GetMissingTaxLedgerColumns();

                int totalRowCount = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                // With an empty used range, no column is inserted and the returned map is empty.
                if (totalRowCount == 0)
                {
                    return missingTaxLedgerNameAndIndex;
                }

                // The insertion point is the column just past the current tax group. Example: if
                // the last tax column is 12, the first missing ledger goes in at 13 and the next
                // at 14.
                int lastIndex = GetLastTaxLedgerIndex();

                foreach (string column in missingTaxLedgerColumns)
                {
                    // Inserting shifts every column at or right of lastIndex one place right.
                    // Indexes found earlier for those columns, such as Narration or Total, no
                    // longer match after this.
                    creditNotesSpreadSheet.ActiveSheet.InsertColumn(lastIndex);

                    // Each new cell copies the style of its left neighbour, which is the tax
                    // column before it, so the new column matches the group.
                    creditNotesSpreadSheet.ActiveSheet.Range[1, lastIndex].CellStyle = creditNotesSpreadSheet.ActiveSheet.Range[1, lastIndex - 1].CellStyle;
                    creditNotesSpreadSheet.ActiveSheet.Range[1, lastIndex].Value = "Duties and Taxes";
                    creditNotesSpreadSheet.ActiveGrid.InvalidateCell(1, lastIndex);

                    creditNotesSpreadSheet.ActiveSheet.Range[2, lastIndex].CellStyle = creditNotesSpreadSheet.ActiveSheet.Range[2, lastIndex - 1].CellStyle;
                    creditNotesSpreadSheet.ActiveSheet.Range[2, lastIndex].Value = column;
                    creditNotesSpreadSheet.ActiveGrid.InvalidateCell(2, lastIndex);

                    for (int row = 1; row <= totalRowCount; row++)
                    {
                        creditNotesSpreadSheet.ActiveSheet.Range[row, lastIndex].CellStyle = creditNotesSpreadSheet.ActiveSheet.Range[row, lastIndex - 1].CellStyle;
                    }

                    // Each recorded index holds only until another column is inserted or deleted
                    // to its left.
                    missingTaxLedgerNameAndIndex[column] = lastIndex;
                    lastIndex++;
                }

                return missingTaxLedgerNameAndIndex;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding missing Sales ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Same steps as AddMissingTaxLedgerColumns, applied to the "Sales" group. New sales ledger
        /// columns go in right after the last "Sales" column, and the method returns each name
        /// mapped to its one-based column.
        /// </summary>
        private Dictionary<string, int> AddMissingSalesLedgerColumns()
        {
            try
            {
                Dictionary<string, int> missingSalesLedgerNameAndIndex = new Dictionary<string, int>();

                List<string> missingSalesLedgerColumns = GetMissingSalesLedgerColumns();

                int totalRowCount = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (totalRowCount == 0)
                {
                    return missingSalesLedgerNameAndIndex;
                }

                int lastIndex = GetLastSalesLedgerIndex();

                foreach (string column in missingSalesLedgerColumns)
                {
                    creditNotesSpreadSheet.ActiveSheet.InsertColumn(lastIndex);

                    creditNotesSpreadSheet.ActiveSheet.Range[1, lastIndex].CellStyle = creditNotesSpreadSheet.ActiveSheet.Range[1, lastIndex - 1].CellStyle;
                    creditNotesSpreadSheet.ActiveSheet.Range[1, lastIndex].Value = "Sales";
                    creditNotesSpreadSheet.ActiveGrid.InvalidateCell(1, lastIndex);

                    creditNotesSpreadSheet.ActiveSheet.Range[2, lastIndex].CellStyle = creditNotesSpreadSheet.ActiveSheet.Range[2, lastIndex - 1].CellStyle;
                    creditNotesSpreadSheet.ActiveSheet.Range[2, lastIndex].Value = column;
                    creditNotesSpreadSheet.ActiveGrid.InvalidateCell(2, lastIndex);

                    for (int row = 1; row <= totalRowCount; row++)
                    {
                        creditNotesSpreadSheet.ActiveSheet.Range[row, lastIndex].CellStyle = creditNotesSpreadSheet.ActiveSheet.Range[row, lastIndex - 1].CellStyle;
                    }

                    missingSalesLedgerNameAndIndex[column] = lastIndex;
                    lastIndex++;
                }

                return missingSalesLedgerNameAndIndex;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while adding missing Sales ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Imports CreditNotesEntities into the active sheet and does nothing when the list is null
        /// or empty. It adds missing ledger columns, builds name-to-column maps, fills the rows,
        /// then deletes ledger columns left blank.
        /// </summary>
        private void LoadCreditNotesEntities()
        {
            try
            {
                if (CreditNotesEntities != null && CreditNotesEntities.Any())
                {
                    _logger.Info("Start importing the sales data.");

                    // Missing sales columns are inserted first, and then the sheet's own sales
                    // columns are merged in. GetSalesColumnsInSheet runs after the insertion, so
                    // its indexes reflect the shifted layout and overwrite any entry with the same
                    // key.
                    Dictionary<string, int> missingSalesLedgers = AddMissingSalesLedgerColumns();
                    Dictionary<string, int> columnsInSheet =  GetSalesColumnsInSheet();
                    foreach (string key in columnsInSheet.Keys)
                    {
                        missingSalesLedgers[key] = columnsInSheet[key];
                    }

                    // The tax map is built the same way as the sales map, after the sales columns
                    // have been inserted.
                    Dictionary<string, int> missingTaxLedgers = AddMissingTaxLedgerColumns();
                    Dictionary<string, int> taxColumnsInSheet = GetTaxColumnsInSheet();
                    foreach (string key in taxColumnsInSheet.Keys)
                    {
                        missingTaxLedgers[key] = taxColumnsInSheet[key];
                    }

                    // When there are more entities than grid rows, the grid is enlarged, filled,
                    // saved as a CSV file, and then cleared. Smaller imports stay in the grid.
                    if (CreditNotesEntities.Count > creditNotesSpreadSheet.ActiveGrid.RowCount)
                    {
                        //Add 10 more rows so that we can view the mismatch
                        creditNotesSpreadSheet.ActiveGrid.RowCount = CreditNotesEntities.Count + 10;

                        PopulateCreditNotesFromImportedData(missingTaxLedgers, missingSalesLedgers);

                        string importFilePath = System.IO.Path.Combine(AppDataFolder, "Import");
                        // The file name is "Sales_" followed by the local time as day, month,
                        // four-digit year, an underscore, then 24-hour hour, minutes and seconds.
                        string importFileName = "Sales_" + DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";

                        importFilePath = System.IO.Path.Combine(importFilePath, importFileName);

                        creditNotesSpreadSheet.SaveAs(importFilePath);

                        if (MessageBox.Show("Sales Import Sheet is successfully created at " + importFilePath + ".. Do you want to Open it?", "Success",
                                                 MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                        {
                            // Opens the saved CSV with whatever program the system associates with
                            // the file type.
                            Process.Start(importFilePath);
                        }

                        //Clear outside data
                        int totalRowCount = creditNotesSpreadSheet.Workbook.Worksheets[0].UsedRange.Columns.Count();
                        int totalColumnCount = creditNotesSpreadSheet.ActiveGrid.RowCount;
                        // Clears the imported block. It starts at actualDataStartRow, covers one
                        // row per entity plus one more, and spans as many columns as totalRowCount
                        // holds, which is the used column count.
                        creditNotesSpreadSheet.Workbook.Worksheets[0].Range[actualDataStartRow, 1, actualDataStartRow + CreditNotesEntities.Count, totalRowCount].Clear();
                    }
                    else
                    {
                        // Here the grid already has enough rows, so the data is written in place
                        // and left there.
                        PopulateCreditNotesFromImportedData(missingTaxLedgers, missingSalesLedgers);
                    }

                    // Both deletions run after either branch. The blank test sees whatever the
                    // grid holds at this point.
                    DeleteUnusedSalesLedgers();

                    DeleteUnusedTaxLedgers();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Excetpion while loading sales entities. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Deletes each column whose row-1 header is "Sales", ignoring case, when its cells from
        /// actualDataStartRow to the last used row are all blank.
        /// </summary>
        private void DeleteUnusedSalesLedgers()
        {
            try
            {
                if (creditNotesSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    int totalColumnCount = creditNotesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                    // The used column count is read once before the loop. Columns 1 through that
                    // count minus one are visited.
                    for (int i = 1; i < totalColumnCount; i++)
                    {
                        if ("Sales".ToUpper().Equals(creditNotesSpreadSheet.ActiveSheet.Range[1, i].Value.ToUpper()))
                        {
                            int totalRowCount = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();

                            // The blank test covers only the data rows, so header text in rows 1
                            // and 2 does not count as use.
                            if (creditNotesSpreadSheet.ActiveSheet.Range[actualDataStartRow, i, totalRowCount, i].IsBlank)
                            {
                                ///Delete blank sales ledger columns
                                creditNotesSpreadSheet.ActiveSheet.DeleteColumn(i);
                                // After a delete, the next column shifts into position i. Stepping
                                // i back makes the loop check that column instead of skipping it.
                                // Example: with blank Sales columns at 5 and 6, column 5 is
                                // deleted, the old 6 becomes 5, and it is tested next.
                                i--;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting unused sales ledger. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }


        /// <summary>
        /// Same scan as DeleteUnusedSalesLedgers, applied to "Duties and Taxes" columns. A column
        /// whose row-2 name is "Cess" is kept even when its data rows are blank.
        /// </summary>
        private void DeleteUnusedTaxLedgers()
        {
            try
            {
                if (creditNotesSpreadSheet.ActiveGrid.RowCount > 0)
                {
                    int totalColumnCount = creditNotesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();

                    for (int i = 1; i < totalColumnCount; i++)
                    {
                        // Both comparisons upper-case each side, so the header match and the Cess
                        // exclusion ignore case.
                        if ("Duties and Taxes".ToUpper().Equals(creditNotesSpreadSheet.ActiveSheet.Range[1, i].Value.ToUpper())
                            && !"Cess".ToUpper().Equals(creditNotesSpreadSheet.ActiveSheet.Range[2, i].Value.ToUpper()))
                        {
                            int totalRowCount = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();

                            if (creditNotesSpreadSheet.ActiveSheet.Range[actualDataStartRow, i, totalRowCount, i].IsBlank)
                            {
                                ///Delete blank tax ledger columns
                                creditNotesSpreadSheet.ActiveSheet.DeleteColumn(i);
                                i--;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while deleting unused tax ledger. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }

        }


        /// <summary>
        /// Writes each credit note to its own row, starting at actualDataStartRow. Fixed fields go
        /// to columns found by their row-2 header, and ledger amounts go to the columns given in
        /// the two maps.
        /// </summary>
        private void PopulateCreditNotesFromImportedData(Dictionary<string, int> taxLedgersNamesAndIndexes, Dictionary<string, int> salesLedgerNamesAndIndexes)
        {
            try
            {
                if (creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                // All eleven index fields are reset so that a header missing from the sheet ends
                // as -1 and does not keep an old position. The scan below then sets them against
                // the current, already-shifted layout.
                voucherTypeColumnIndex = -1;
                cnDateColumnIndex = -1;
                cnNumberColumnIndex = -1;
                invoiceDateColumnIndex = -1;
                invoiceNumberColumnIndex = -1;
                customerNameColumnIndex = -1;
                customerGstInColumnIndex = -1;
                placeOfSupplyColumnIndex = -1;
                narrationColumnIndex = -1;
                totalColumnIndex = -1;
                natureOfReturnColumnIndex = -1;

                // The scan width here is the used range's column count, which includes any ledger
                // columns just inserted.
                int columnCount = creditNotesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int i = 0; i < columnCount; i++)
                {
                    if ("Voucher_Type".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        voucherTypeColumnIndex = i + 1;
                    }
                    else if ("CN_Date".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        cnDateColumnIndex = i + 1;
                    }
                    else if ("CN_Number".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        cnNumberColumnIndex = i + 1;
                    }
                    else if ("Invoice_Date".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        invoiceDateColumnIndex = i + 1;
                    }
                    else if ("Invoice_Number".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        invoiceNumberColumnIndex = i + 1;
                    }
                    else if ("Customer_Name".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        customerNameColumnIndex = i + 1;
                    }
                    else if ("Customer_GSTIN".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        customerGstInColumnIndex = i + 1;
                    }
                    else if ("Place_of_Supply".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        placeOfSupplyColumnIndex = i + 1;
                    }
                    else if ("Narration".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        narrationColumnIndex = i + 1;
                    }
                    else if ("Total".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        totalColumnIndex = i + 1;
                    }
                    else if ("Nature_of_Return".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        natureOfReturnColumnIndex = i + 1;
                    }
                }

                // Rows are written only when all eleven headers are found. If any is missing, the
                // method returns with nothing written and shows no message.
                if (voucherTypeColumnIndex != -1 && cnDateColumnIndex != -1 && cnNumberColumnIndex != -1 &&
                    invoiceDateColumnIndex != -1 && invoiceNumberColumnIndex != -1 && customerNameColumnIndex != -1 &&
                    customerGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1 && narrationColumnIndex != -1 &&
                    totalColumnIndex != -1 && natureOfReturnColumnIndex != -1)
                {
                    // Rows are written in list order, one entity per row. Cells already filled by
                    // earlier content are overwritten.
                    int rowIndex = actualDataStartRow;
                    foreach (var creditNote in CreditNotesEntities)
                    {
                        creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, voucherTypeColumnIndex].Value = creditNote.VoucherType ?? string.Empty;
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, voucherTypeColumnIndex);

                        // Dates are written as text with a two-digit day, the culture's short
                        // month name and a two-digit year. A null date leaves the cell empty.
                        // Every write is followed by InvalidateCell so the grid repaints that
                        // cell.
                        creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, cnDateColumnIndex].Value = creditNote.CreditNoteDate?.ToString("dd-MMM-yy") ?? string.Empty;
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, cnDateColumnIndex);

                        creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, cnNumberColumnIndex].Value = creditNote.CreditNoteNumber ?? string.Empty;
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, cnNumberColumnIndex);

                        creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, invoiceDateColumnIndex].Value = creditNote.InvoiceDate?.ToString("dd-MMM-yy") ?? string.Empty;
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, invoiceDateColumnIndex);

                        creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, invoiceNumberColumnIndex].Value = creditNote.InvoiceNumber ?? string.Empty;
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, invoiceNumberColumnIndex);

                        creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, customerNameColumnIndex].Value = creditNote.CustomerName ?? string.Empty;
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerNameColumnIndex);

                        creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, customerGstInColumnIndex].Value = creditNote.CustomerGstIn ?? string.Empty;
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, customerGstInColumnIndex);


                        creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, placeOfSupplyColumnIndex].Value = creditNote.PlaceOfSupply ?? string.Empty;
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, placeOfSupplyColumnIndex);

                        creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, narrationColumnIndex].Value = creditNote.Narration ?? string.Empty;
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, narrationColumnIndex);

                        creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, natureOfReturnColumnIndex].Value = creditNote.NatureOfReturn ?? string.Empty;
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, natureOfReturnColumnIndex);

                        if (creditNote.TaxEntities != null)
                        foreach (TaxEntity taxEntity in creditNote.TaxEntities)
                        {
                            // Each TaxName must be a key in the tax map. An unknown name makes the
                            // dictionary lookup throw, which is logged and rethrown below.
                            int taxAmountColumnIndex = taxLedgersNamesAndIndexes[taxEntity.TaxName];

                            creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, taxAmountColumnIndex].Value = taxEntity.TaxAmount.ToString() ?? string.Empty;
                            creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, taxAmountColumnIndex);
                        }

                        // Sales amounts go to the column mapped to each ledger name, with the same
                        // lookup rule as the tax amounts above. Amounts are written with ToString
                        // in the current culture.
                        foreach (SalesLedgerEntity salesLedgerEntity in creditNote.SalesLedgerEntities)
                        {
                            int salesLedgerColumnIndex = salesLedgerNamesAndIndexes[salesLedgerEntity.SalesLedgerName];

                            creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, salesLedgerColumnIndex].Value = salesLedgerEntity.Amount.ToString() ?? string.Empty;
                            creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, salesLedgerColumnIndex);
                        }

                        // Total is written after the ledger amounts, on the same row.
                        creditNotesSpreadSheet.ActiveSheet.Range[rowIndex, totalColumnIndex].Value = creditNote.TotalAmount.ToString() ?? string.Empty;
                        creditNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, totalColumnIndex);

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

        /// <summary>
        /// Returns the distinct sales ledger names used by any credit note that have no column in
        /// the sheet yet, in order of first appearance. That order sets the order in which columns
        /// are inserted.
        /// </summary>
        private List<string> GetMissingSalesLedgerColumns()
        {
            try
            {
                List<string> existingSalesLedgerNames = GetSalesColumnsInSheet().Keys.ToList();

                List<string> missingSalesLedgerNames = new List<string>();

                foreach (var creditNotes in CreditNotesEntities)
                {
                    if (creditNotes != null)
                    {
                        foreach (var salesEntry in creditNotes.SalesLedgerEntities)
                        {
                            // Null notes, null entries and blank names are skipped, and names are
                            // compared with case. Example: notes with ledgers [A, B] and [B, C] on
                            // a sheet that already has B yield [A, C].
                            if (salesEntry != null && !string.IsNullOrWhiteSpace(salesEntry.SalesLedgerName) && !existingSalesLedgerNames.Contains(salesEntry.SalesLedgerName) && !missingSalesLedgerNames.Contains(salesEntry.SalesLedgerName))
                            {
                                missingSalesLedgerNames.Add(salesEntry.SalesLedgerName);
                            }
                        }
                    }
                }

                return missingSalesLedgerNames;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting missing sales ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns the one-based column just right of the last "Duties and Taxes" header in sheet
        /// row 1, which is where new tax columns are inserted. It returns -1 for an empty used
        /// range.
        /// </summary>
        private int GetLastTaxLedgerIndex()
        {
            try
            {
                int lastIndex = -1;
                if (creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return lastIndex;
                }

                int columnCount = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int i = 0; i < columnCount; i++)
                {
                    // Rows[0] is sheet row 1, the group header row, and the match is exact and
                    // case-sensitive. Later matches overwrite earlier ones, so the last tax column
                    // wins.
                    if ("Duties and Taxes".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        lastIndex = i + 1;
                    }
                }

                // Example: the last match at array position 11 sets lastIndex to 12, so 13 is
                // returned. With no match, -1 + 1 gives 0.
                return lastIndex + 1;
            }
            catch (Exception ex)
            {
                _logger.Error("Excpetion while getting last tax ledger index. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Same scan as GetLastTaxLedgerIndex, matching the "Sales" header. It returns the column
        /// just right of the last sales column, or 0 when none matches.
        /// </summary>
        private int GetLastSalesLedgerIndex()
        {
            try
            {
                int lastIndex = -1;
                if (creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return lastIndex;
                }

                int columnCount = creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int i = 0; i < columnCount; i++)
                {
                    if ("Sales".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        lastIndex = i + 1;
                    }
                }

                return lastIndex + 1;
            }
            catch (Exception ex)
            {
                _logger.Error("Excpetion while getting last tax ledger index. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Maps each ledger name in sheet row 2 to its one-based column, for each column whose
        /// row-1 header is exactly "Duties and Taxes".
        /// </summary>
        private Dictionary<string, int> GetTaxColumnsInSheet()
        {
            try
            {
                Dictionary<string, int> taxLedgers = new Dictionary<string, int>();

                if (creditNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return taxLedgers;
                }

                int columnCount = creditNotesSpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int i = 0; i < columnCount; i++)
                {
                    if ("Duties and Taxes".Equals(creditNotesSpreadSheet.ActiveSheet.Rows[0].Columns[i].DisplayText))
                    {
                        // If two tax columns carry the same name, the later column's index
                        // replaces the earlier one.
                        taxLedgers[creditNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText] = i + 1;
                    }
                }
                return taxLedgers;
            }
            catch (Exception ex)
            {
                _logger.Error("Excetpion while lgetting all tax columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
