/*
 * Prepares the sales-with-inventory spreadsheet on this form after a workbook loads. It finds key
 * columns by their header text, adds decimal validation to the amount, quantity, rate and discount
 * cells, and inserts a "Duties and Taxes" column for each imported tax name the sheet lacks.
 * Imported entities are then either filled into the grid or, when there are too many, written to a
 * separate import file. It also builds a hidden ledger list in the CSV template file that drives a
 * Customer_Name dropdown, and reloads the cached ledger lists in ledgersMap when a new ledger is
 * created. The header layout is shared throughout: the first sheet row holds group captions such
 * as "Duties and Taxes", the second holds column names, and column numbers are stored 1-based.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.QuickBooks;
using JaldeTix.Utility;
using log4net;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
using Syncfusion.XlsIO.Implementation;
using Syncfusion.Windows.Forms.CellGrid;
using QuickBooksBusinessLayer.Interface;
using QuickBooksBusinessLayer;
using ZohoBusinessLayer;
using ZohoBusinessLayer.Interface;
using Utility;


namespace JaldeTix
{
    public partial class ZohoSalesWithInventoryForm : Form
    {
        #region Set Customer Name Dropdown Functions
        /// <summary>
        /// Opens the template file at CsvTemplateFilePath in its own ExcelEngine, which is separate
        /// from the on-screen grid. It attaches a list validation to the Customer_Name column,
        /// fills that list from the sorted sales-party ledger names, and saves the workbook back to
        /// the same path.
        /// </summary>
        private void SetCustomerNameDropdownValues()
        {
            try
            {
                using (var excelEngine = new ExcelEngine())
                {
                    IApplication application = excelEngine.Excel;

                    application.DefaultVersion = ExcelVersion.Excel2016;

                    // Adding the template path as a workbook opens the existing file, so index 0
                    // below refers to the template and its first sheet.
                    application.Workbooks.Add(CsvTemplateFilePath);

                    IWorkbook workbook = application.Workbooks[0];

                    IWorksheet sheet = workbook.Worksheets[0];

                    workbook.CalculationOptions.CalculationMode = ExcelCalculationMode.Automatic;

                    // Validation starts at the first data row; the header row sits one row above
                    // it (actualDataStartRow - 1) and is searched below.
                    int ledgerPopulationRow = actualDataStartRow;

                    // The last row comes from the visible grid's row count, not from the template
                    // sheet, so the dropdown covers as many rows as the grid shows.
                    int lastRowIndex = salesWithInventorySpreadSheet.ActiveGrid.RowCount;

                    int customerNameColumnIndex = -1;

                    if (lastRowIndex > 0)
                    {
                        // Headers are read from the template's header row, and the comparison
                        // upper-cases both sides, so "customer_name" also matches. The first match
                        // wins.
                        int lastColumnIndex = sheet.UsedRange.Columns.Count();
                        for (int columnIndex = 1; columnIndex < lastColumnIndex; columnIndex++)
                        {
                            // For example, a header cell reading "Customer_name" becomes
                            // "CUSTOMER_NAME", which equals the upper-cased constant, so that
                            // column is chosen.
                            if ("Customer_Name".ToUpper().Equals(sheet.Range[actualDataStartRow - 1, columnIndex].Value.ToUpper()))
                            {
                                customerNameColumnIndex = columnIndex;
                                break;
                            }
                        }
                    }

                    if (customerNameColumnIndex != -1)
                    {
                        // The validation covers rows from the first data row to lastRowIndex
                        // inside the single Customer_Name column.
                        IDataValidation dataValidationList = sheet.Range[ledgerPopulationRow, customerNameColumnIndex, lastRowIndex, customerNameColumnIndex].DataValidation;

                        // Sorting the names puts the dropdown in alphabetical order. This line
                        // needs the "SalesPartyNameLedgers" key to be present in ledgersMap.
                        var salesPartyLedgerNames = ledgersMap["SalesPartyNameLedgers"].Select((l) => l.Name).OrderBy((l) => l).ToList();

                        // The list sheet is created only when the template does not already have
                        // one, so repeated calls reuse the same named sheet.
                        if (workbook.Worksheets.Where((w) => "SALES_PARTYNAME_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("SALES_PARTYNAME_LEDGERS");
                        }
                        IWorksheet ledgerSheet = workbook.Worksheets["SALES_PARTYNAME_LEDGERS"];

                        // Clearing before writing removes names left over from an earlier save, so
                        // a shorter list does not leave stale entries in the used range.
                        ledgerSheet.Clear();

                        // Hiding the sheet keeps the helper list out of the user's view while the
                        // validation still reads it.
                        ledgerSheet.Visibility = WorksheetVisibility.Hidden;

                        if (salesPartyLedgerNames.Count > 0)
                        {
                            IRange salesPartyLedgerRange = ledgerSheet.Range;
                            int rowIndex = 0;
                            // Names go into column 1 starting at row 1, because the pre-increment
                            // turns 0 into 1. For example, "Alpha" and "Beta" land in A1 and A2.
                            foreach (string ledgerName in salesPartyLedgerNames)

                            {
                                //Populating Active Ledgers
                                salesPartyLedgerRange[++rowIndex, 1].Value = ledgerName;
                            }

                            // Validation is configured only when at least one name exists. With an
                            // empty list the sheet is still cleared and the file is saved without
                            // setting a list.
                            dataValidationList.AllowType = ExcelDataType.List;
                            // The source range is the list sheet's used range, which after the
                            // clear holds exactly the names written above.
                            dataValidationList.DataRange = ledgerSheet.UsedRange;
                            dataValidationList.IsPromptBoxVisible = true;
                            dataValidationList.ShowPromptBox = true;
                            // With the error box off, a typed value that is not in the list is
                            // accepted, so the dropdown suggests names rather than enforcing them.
                            dataValidationList.ShowErrorBox = false;
                        }
                    }
                    // Saving back to the template path overwrites that file, and the dispose of
                    // the ExcelEngine follows when the using block ends.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting customer name dropdown values. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                // The error is logged and then rethrown, so the caller decides how to handle it.
                throw;
            }
        }

        /// <summary>
        /// Runs after a new ledger is created. It reloads only the ledgersMap entries that already
        /// exist, then rebuilds the dropdown and the missing-name highlights from the fresh data.
        /// </summary>
        private void CreateSalesPartyNameLedgersForm_NewLedgerCreated(object sender, EventArgs e)
        {
            try
            {

                // Each refresh is guarded by ContainsKey, so a category that was never loaded
                // stays absent rather than being fetched here.
                if (ledgersMap.ContainsKey("SalesPartyNameLedgers"))
                {
                    //Get Customer Names
                    IZohoContactBl zohoContalBL = new ZohoContactBl();
                    ledgersMap["SalesPartyNameLedgers"] = zohoContalBL.GetZohoContacts(ZohoConfiguration);
                }
                if (ledgersMap.ContainsKey("SalesLedger"))
                {
                    //Get Sales Ledger
                    IZohoLedgerBl salesLedgerBl = new ZohoLedgerBl();
                    ledgersMap["SalesLedger"] = salesLedgerBl.GetSalesLedger(ZohoConfiguration);
                }
                if (ledgersMap.ContainsKey("SalesAndExpenseLedger"))
                {
                    IZohoLedgerBl salesAndExpenseLedgerBl = new ZohoLedgerBl();
                    ledgersMap["SalesAndExpenseLedger"] = salesAndExpenseLedgerBl.GetSalesAndExpenseLedger(ZohoConfiguration);
                }
                if (ledgersMap.ContainsKey("TaxLedger"))
                {
                    IZohoLedgerBl taxLedgerBl = new ZohoLedgerBl();
                    ledgersMap["TaxLedger"] = taxLedgerBl.GetAllSalesTaxesLedgers(ZohoConfiguration);
                }
                // The dropdown and highlights run after every reload so they read the updated
                // ledgersMap. The dropdown step reads the "SalesPartyNameLedgers" entry directly.
                SetCustomerNameDropdownValues();
                HighlightMissingSalesLedgerName();
                HighlightMissingCustomerName();
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while reloading purchase party name ledgers after creating new ledgers successfully. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        #endregion
        /// <summary>
        /// Finds the Total, Inventory_Amount, Inventory_Qty, Inventory_Rate and Discount columns by
        /// their second-row headers and stores their 1-based numbers in fields. It then applies
        /// decimal validation to every data row of those columns.
        /// </summary>
        private void SetLedgersColumnDataType()
        {
            try
            {
                int lastRowIndex = salesWithInventorySpreadSheet.ActiveGrid.RowCount;

                // An empty sheet has no headers to scan, so the column fields are left untouched.
                if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }
                // The column count is taken from the header row of the used range. For each match,
                // the zero-based position plus one gives the column number, so position 4 becomes
                // column 5.
                int columnCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int index = 0; index < columnCount; index++)
                {
                    // The fields are only assigned on a match, so the -1 checks below depend on
                    // them holding -1 before this call. When a header appears twice, the later
                    // column wins.
                    if ("Total".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        this.totalColumnIndex = index + 1;
                    }
                    if ("Inventory_Amount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        this.inventoryAmountColumnIndex = index + 1;
                    }
                    if ("Inventory_Qty".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        this.inventoryQtyColumnIndex = index + 1;
                    }
                    if ("Inventory_Rate".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        this.inventoryRateColumnIndex = index + 1;
                    }
                    if ("Discount".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText))
                    {
                        this.discountColumnIndex = index + 1;
                    }

                }

                // The first missing column produces a blocking error message and stops the method,
                // so no validation at all is applied in that case.
                if (this.inventoryAmountColumnIndex == -1)
                {
                    ShowErrorMessage("Inventory_Amount column does not exists.", true);
                    return;
                }
                if (this.totalColumnIndex == -1)
                {
                    ShowErrorMessage("Total column does not exists.", true);
                    return;
                }
                if (this.inventoryQtyColumnIndex == -1)
                {
                    ShowErrorMessage("Inventory_Qty column does not exists.", true);
                    return;
                }
                if (this.inventoryRateColumnIndex == -1)
                {
                    ShowErrorMessage("Inventory_Rate column does not exists.", true);
                    return;
                }
                if (this.discountColumnIndex == -1)
                {
                    ShowErrorMessage("Discount column does not exists", true);
                    return;
                }

                // Every column from Inventory_Amount through Total inclusive gets decimal
                // validation. For example, with columns 5 and 10, columns 5 to 10 are covered. If
                // Total lay left of Inventory_Amount, this loop would not run.
                for (int columnIndex = this.inventoryAmountColumnIndex; columnIndex <= this.totalColumnIndex; columnIndex++)
                {
                    // Rows run from actualDataStartRow to the grid's RowCount inclusive.
                    for (int rowIndex = this.actualDataStartRow; rowIndex < lastRowIndex + 1; rowIndex++)
                    {
                        IDataValidation dataValidationDecimal = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DataValidation;
                        dataValidationDecimal.AllowType = ExcelDataType.Decimal;
                        dataValidationDecimal.ErrorBoxText = "Only Decimal Values are allowed.";
                        dataValidationDecimal.ErrorBoxTitle = "Error";
                        dataValidationDecimal.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidationDecimal.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        // A lower bound of decimal.MinValue lets any decimal, including negatives,
                        // pass, so in effect only non-numeric input is rejected.
                        dataValidationDecimal.FirstFormula = decimal.MinValue.ToString();
                        dataValidationDecimal.ShowPromptBox = true;
                    }
                }

                // Quantity and rate get the same any-decimal rule, applied by the separate loops
                // that follow.
                if (this.inventoryQtyColumnIndex != -1)
                {
                    for (int rowIndex = this.actualDataStartRow; rowIndex < lastRowIndex + 1; rowIndex++)
                    {
                        IDataValidation dataValidationDecimal = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.inventoryQtyColumnIndex].DataValidation;
                        dataValidationDecimal.AllowType = ExcelDataType.Decimal;
                        dataValidationDecimal.ErrorBoxText = "Only Decimal Values are allowed.";
                        dataValidationDecimal.ErrorBoxTitle = "Error";
                        dataValidationDecimal.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidationDecimal.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        dataValidationDecimal.FirstFormula = decimal.MinValue.ToString();
                        dataValidationDecimal.ShowPromptBox = true;
                    }

                }
                if (this.inventoryRateColumnIndex != -1)
                {
                    for (int rowIndex = this.actualDataStartRow; rowIndex < lastRowIndex + 1; rowIndex++)
                    {
                        IDataValidation dataValidationDecimal = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.inventoryRateColumnIndex].DataValidation;
                        dataValidationDecimal.AllowType = ExcelDataType.Decimal;
                        dataValidationDecimal.ErrorBoxText = "Only Decimal Values are allowed.";
                        dataValidationDecimal.ErrorBoxTitle = "Error";
                        dataValidationDecimal.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidationDecimal.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        dataValidationDecimal.FirstFormula = decimal.MinValue.ToString();
                        dataValidationDecimal.ShowPromptBox = true;
                    }

                }
                if (this.discountColumnIndex != -1)
                {
                    for (int rowIndex = this.actualDataStartRow; rowIndex < lastRowIndex + 1; rowIndex++)
                    {
                        IDataValidation dataValidationDecimal = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.discountColumnIndex].DataValidation;
                        dataValidationDecimal.AllowType = ExcelDataType.Decimal;
                        dataValidationDecimal.ErrorBoxText = "Only Decimal Values are allowed.";
                        dataValidationDecimal.ErrorBoxTitle = "Error";
                        dataValidationDecimal.ErrorStyle = ExcelErrorStyle.Stop;
                        dataValidationDecimal.CompareOperator = ExcelDataValidationComparisonOperator.GreaterOrEqual;
                        // Discount differs from the other columns because its lower bound is zero,
                        // so negative discounts are stopped by the error box.
                        dataValidationDecimal.FirstFormula = decimal.Zero.ToString();
                        dataValidationDecimal.ShowPromptBox = true;
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting ledger columns data type. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// Applies column validation only when the grid has rows: the invoice date column first,
        /// then the ledger and amount columns.
        /// </summary>
        private void SetDataTypeOnSheet()
        {
            try
            {
                if (salesWithInventorySpreadSheet.ActiveGrid.RowCount > 0)
                {
                    SetInvoiceDateColumnDataType();

                    SetLedgersColumnDataType();
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while setting data type on sheet. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Handles a finished workbook load. It makes the first worksheet active, then runs the
        /// sheet setup and fills in imported data.
        /// </summary>
        private void salesWithInventorySpreadSheet_WorkbookLoaded(object sender, WorkbookLoadedEventArgs args)
        {
            try
            {
                if (salesWithInventorySpreadSheet.Workbook != null && salesWithInventorySpreadSheet.Workbook.Worksheets != null && salesWithInventorySpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    // Selecting worksheet 0 first means every later ActiveSheet call works on the
                    // first sheet of the loaded workbook.
                    salesWithInventorySpreadSheet.ActiveSheet = salesWithInventorySpreadSheet.Workbook.Worksheets[0];
                }
                // The setup steps run when the load reports at least one grid.
                if (args.GridCollection != null && args.GridCollection.Count > 0)
                {
                    ResetStatusColumnBackColor();
                    SetDataTypeOnSheet();
                    SetCellEvents();
                    SetNumberFormat();
                    LoadSalesWithInventoryEntities();
                }
            }
            catch (Exception ex)
            {
                // Unlike the helpers, which rethrow, this handler ends the chain by logging the
                // error and showing it to the user in a non-blocking message.
                string msg = "Excetpion while handling workbook loaded event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(msg);
                ShowErrorMessage(msg, false);
            }
        }

        /// <summary>
        /// Returns the column just after the last "Duties and Taxes" column, which is where new tax
        /// columns get inserted. It returns -1 for an empty sheet and 0 when no tax column exists.
        /// </summary>
        private int GetLastTaxLedgerIndex()
        {
            try
            {
                int lastPurchaseLedgerIndex = -1;

                if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return lastPurchaseLedgerIndex;
                }


                int columnCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int index = 0; index < columnCount; index++)
                {
                    // The group caption is read from the first sheet row, and each match
                    // overwrites the result, so the rightmost tax column is kept. For example,
                    // matches at positions 6 and 7 give column 8, and the method returns 9.
                    if ("Duties and Taxes".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[index].DisplayText))
                    {
                        lastPurchaseLedgerIndex = index + 1;
                    }

                }
                return lastPurchaseLedgerIndex + 1;
            }
            catch (Exception exception)
            {
                _logger.Error("Excpetion while getting last tax ledger index. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Builds a map from each tax name in the second row to its 1-based column, covering only
        /// columns whose first-row caption is "Duties and Taxes". An empty sheet yields an empty
        /// map.
        /// </summary>
        private Dictionary<string, int> GetTaxColumnsInSheet()
        {
            try
            {
                Dictionary<string, int> taxColumnsMap = new Dictionary<string, int>();

                if (salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return taxColumnsMap;
                }


                int columnCount = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Columns.Count();
                for (int index = 0; index < columnCount; index++)
                {
                    // If two tax columns share a name, the later column's number replaces the
                    // earlier one in the map.
                    if ("Duties and Taxes".Equals(salesWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[index].DisplayText))
                    {
                        taxColumnsMap[salesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[index].DisplayText] = index + 1;
                    }
                }

                return taxColumnsMap;

            }
            catch (Exception exception)
            {
                _logger.Error("Excetpion while lgetting all tax columns. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }

        }
        /// <summary>
        /// Imports SalesWithInventoryEntities when any exist. Below IntegerConstant.MaxRowCapacity
        /// it adds the needed tax columns and fills the grid; otherwise it writes the data to a
        /// separate file.
        /// </summary>
        private void LoadSalesWithInventoryEntities()
        {
            try
            {
                if (this.SalesWithInventoryEntities != null && this.SalesWithInventoryEntities.Any())
                {
                    if (this.SalesWithInventoryEntities.Count < IntegerConstant.MaxRowCapacity)
                    {
                        _logger.Info("Start importing the sales with inventory data.");

                        // Missing tax columns are inserted before the sheet is rescanned, so the
                        // scan on the next line sees both the new and the original tax columns.
                        Dictionary<string, int> taxLedgerNameVsColumnIndex = AddMissingTaxLedgerColumns();
                        // The rescan's values overwrite the insert results for the same names, so
                        // the final map reflects the sheet after all insertions.
                        var taxColumnsInSheet = GetTaxColumnsInSheet();
                        foreach (string taxColumnName in taxColumnsInSheet.Keys)
                        {
                            taxLedgerNameVsColumnIndex[taxColumnName] = taxColumnsInSheet[taxColumnName];
                        }

                        PopulateSalesWithInventoryFromImportedData(taxLedgerNameVsColumnIndex);
                    }
                    else
                    {
                        // Above the capacity, nothing is put in the grid. The file path comes back
                        // from GenerateSheetToImportData and is offered to the user.
                        string tempImportFilePath = GenerateSheetToImportData();
                        DialogResult result = MessageBox.Show("Sales With Inventory Import Sheet is successfully created at " + tempImportFilePath + ".. Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                        if (result == DialogResult.Yes)
                        {
                            // Process.Start with a file path opens it in the application
                            // associated with its extension.
                            Process.Start(tempImportFilePath);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Excetpion while loading sales with inventory entities. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }

        /// <summary>
        /// Collects the distinct tax names used by the imported entities that have no tax column in
        /// the sheet yet, in order of first appearance.
        /// </summary>
        private List<string> GetMissingTaxLedgerColumns()
        {
            try
            {
                List<string> existingTaxColumnsInSheet = GetTaxColumnsInSheet().Keys.ToList();

                List<string> missingTaxColumnsGloabl = new List<string>();

                foreach (SalesWithInventoryEntity salesWithInventoryEntity in this.SalesWithInventoryEntities)
                {
                    // The null-conditional check skips null entities and entities without taxes
                    // instead of throwing.
                    if (salesWithInventoryEntity?.TaxEntities != null && salesWithInventoryEntity.TaxEntities.Any())
                    {
                        foreach (TaxEntity taxEntity in salesWithInventoryEntity.TaxEntities)
                        {
                            // A blank name, a name already in the sheet, or a name already
                            // collected is skipped. The comparisons are case-sensitive, so "GST"
                            // and "gst" count as different.
                            if (taxEntity != null && (!String.IsNullOrWhiteSpace(taxEntity.TaxName) &&
                                (!existingTaxColumnsInSheet.Contains(taxEntity.TaxName)))
                                && !missingTaxColumnsGloabl.Contains(taxEntity.TaxName))
                            {
                                missingTaxColumnsGloabl.Add(taxEntity.TaxName);
                            }
                        }
                    }

                }

                return missingTaxColumnsGloabl;
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while getting missing tax ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(exception));

                throw;
            }
        }

        /// <summary>
        /// Inserts one tax column per missing tax name, just right of the last existing tax column.
        /// Returns each new name with its 1-based column.
        /// </summary>
        private Dictionary<string, int> AddMissingTaxLedgerColumns()
        {
            try
            {
                Dictionary<string, int> taxLedgerNameVsColumnIndex = new Dictionary<string, int>();

                // The missing names are computed before the empty-sheet check, so that scan runs
                // even when the sheet has no rows.
                List<string> missingTaxLedgerColumns = GetMissingTaxLedgerColumns();

                int lastRowIndex = salesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();

                // An empty sheet has no header rows to copy styles from, so no columns are added.
                if (lastRowIndex == 0)
                {
                    return taxLedgerNameVsColumnIndex;
                }

                // The insertion point is fixed once and then advanced, which keeps the new columns
                // in the same order as the missing-name list.
                int lastTaxLedgerIndex = GetLastTaxLedgerIndex();

                foreach (string missingTaxLedgerColumn in missingTaxLedgerColumns)
                {

                    // InsertColumn shifts the existing columns at and after this position one step
                    // to the right before the new headers are written.
                    salesWithInventorySpreadSheet.ActiveSheet.InsertColumn(lastTaxLedgerIndex);
                    // The header styles are copied from the column to the left, and each write is
                    // followed by InvalidateCell so the grid repaints the changed cell.
                    salesWithInventorySpreadSheet.ActiveSheet.Range[1, lastTaxLedgerIndex].CellStyle = salesWithInventorySpreadSheet.ActiveSheet.Range[1, lastTaxLedgerIndex - 1].CellStyle;
                    salesWithInventorySpreadSheet.ActiveSheet.Range[1, lastTaxLedgerIndex].Value = "Duties and Taxes";
                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(1, lastTaxLedgerIndex);


                    salesWithInventorySpreadSheet.ActiveSheet.Range[2, lastTaxLedgerIndex].CellStyle = salesWithInventorySpreadSheet.ActiveSheet.Range[2, lastTaxLedgerIndex - 1].CellStyle;
                    salesWithInventorySpreadSheet.ActiveSheet.Range[2, lastTaxLedgerIndex].Value = missingTaxLedgerColumn;
                    salesWithInventorySpreadSheet.ActiveGrid.InvalidateCell(2, lastTaxLedgerIndex);

                    // Every used row, from row 1 to the used row count, takes its cell style from
                    // the neighbouring column so the new column matches the formatting.
                    for (int rowIndex = 1; rowIndex <= lastRowIndex; rowIndex++)
                    {
                        salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, lastTaxLedgerIndex].CellStyle = salesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, lastTaxLedgerIndex - 1].CellStyle;
                    }

                    // The map records the column at insertion time, and a later insertion is
                    // placed to its right, so recorded columns are not shifted.
                    taxLedgerNameVsColumnIndex[missingTaxLedgerColumn] = lastTaxLedgerIndex;

                    // For example, with the last tax column at 8 and missing names IGST and CESS,
                    // IGST goes in column 9 and CESS in column 10.
                    lastTaxLedgerIndex++;
                }

                return taxLedgerNameVsColumnIndex;

            }
            catch (Exception exception)
            {
                _logger.Error("Exception while adding missing purchase ledger columns. Exception: " + ExceptionUtility.GetExceptionDetail(exception));

                throw;
            }
        }



    }
}
