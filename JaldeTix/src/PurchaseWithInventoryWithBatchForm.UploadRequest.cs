/*
 * Writes each row's upload status back into the on-screen spreadsheet and builds the XML purchase
 * voucher request, with inventory and batch entries, for a group of sheet rows by filling three
 * embedded templates. It caches lookup data in form fields: ledgersMap, companies, stockItems,
 * units and Godowns. It also rewrites template workbooks on disk to add dropdown validations and
 * to clear entered data. GetPurchaseWithInventoryRequest reads
 * ledgersMap[Constants.PurchasePartyNameLedgers] and companies, so PopulateRequiredLedgers and
 * GetCompanyList must run before it. Without them the lookups throw. Nearly every method logs a
 * failure and rethrows it; SaveTemplateFile only logs.
 */
using BusinessEntity;
using BusinessLayer;
using BusinessLayer.Interface;
using log4net;
using PreProcessorLoader;
using PreProcessorLoader.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Utility;
using Utility.Interface;

namespace JaldeTix
{
    public partial class PurchaseWithInventoryWithBatchForm : Form
    {
        /// <summary>
        /// Logger Instance
        /// </summary>

        private void PopulateUploadStatusDetails(out int successCount, out int failedCount)
        {
            try {
                // Result rows map to sheet rows in order, so result row k is written to sheet row
                // actualDataStartRow + k. For example, if actualDataStartRow were 2, the third
                // result row would land on row 4.
                var rowIndex = actualDataStartRow;
                // The out counters are set inside the try because they must be assigned before a
                // normal return; the rethrow path needs no assignment.
                successCount = 0;
                failedCount = 0;

                foreach (DataRow dr in ResultDataTable.Rows) {
                    // The status text is compared exactly with Constants.Failed. Any other value,
                    // including an empty one, is coloured green and counted as a success.
                    var status = dr[Constants.Status].ToString();
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value = status;
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, statusCommentsColumnIndex].Value = dr[Constants.StatusComments].ToString();
                    // The fill is red for failed rows and green otherwise. The white font and
                    // solid fill set next make the colour show as a filled cell.
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Color = status.Equals(Constants.Failed) ? Color.Red : Color.Green;
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Font.Color = Syncfusion.XlsIO.ExcelKnownColors.White;
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.HorizontalAlignment = Syncfusion.XlsIO.ExcelHAlign.HAlignCenter;
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.FillPattern = Syncfusion.XlsIO.ExcelPattern.Solid;
                    // Only the underlying range values changed, so both edited cells are
                    // invalidated to make the grid repaint them.
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusColumnIndex);
                    purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusCommentsColumnIndex);
                    rowIndex++;

                    // The tally uses the same status test as the colour, so the two counts add up
                    // to the number of rows in ResultDataTable.
                    if (status.Equals(Constants.Failed)) {
                        failedCount = failedCount + 1;
                    }
                    else {
                        successCount = successCount + 1;
                    }
                }
            }
            catch (Exception ex) {
                _logger.Error("Exception while populating the upload status details. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Get Purchase Ledger by name
        /// </summary>
        private Ledger GetPurchaseLedgerByName(string name)
        {
            try {
                // Both sides are lowered, so the match ignores case, and it returns the first
                // matching ledger or null. A KeyNotFoundException is thrown if the party ledgers
                // were never loaded into ledgersMap. It is logged and rethrown below.
                return this.ledgersMap[Constants.PurchasePartyNameLedgers].FirstOrDefault(p => name.ToLower().Equals(p.Name.ToLower()));
            }
            catch (Exception ex) {
                var msg = $"Exception while getting purchase ledger for name. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(msg);
                throw;
            }
        }

        /// <summary>
        /// Get Company
        /// </summary>
        private CompanyMaster GetCompanyMaster(string companyName)
        {
            try {
                // Unlike the ledger lookup, this match is exact and case-sensitive. It returns
                // null when no company has that name. If companies was never loaded,
                // FirstOrDefault throws on the null source.
                return this.companies.FirstOrDefault(c => companyName.Equals(c.CompanyName));
            }
            catch (Exception ex) {
                var msg = $"Exception while getting company name. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(msg);
                throw;
            }
        }

        /// <summary>
        /// Get Purchase Xml request for Server
        /// </summary>
        private string GetPurchaseWithInventoryRequest(List<DataRow> rows)
        {
            try {
                // Three embedded templates are used: the voucher skeleton, one ledger-entry block
                // repeated per tax ledger column, and one inventory block repeated per row. If a
                // resource name does not match, GetManifestResourceStream returns null and the
                // StreamReader constructor throws.
                var currentAssembly = Assembly.GetExecutingAssembly();
                var xmlReqTemplate = new StreamReader(currentAssembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.PurchaseWithInventory.xml"));
                var dynamicReqTemplate = new StreamReader(currentAssembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicPurchaseWithInventory.xml"));
                var dynamicPurchaseWithInventoryWithBatch_InvList = new StreamReader(currentAssembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicPurchaseWithInventoryWithBatch_InvList.xml"));
                var xmlRequest = string.Empty;

                var dynamicReq = string.Empty;
                var dynamicPurchaseWithInventoryWithBatch_InvListReq = string.Empty;

                // Each reader is disposed right after its content is read; only the strings are
                // used afterwards.
                using (xmlReqTemplate)
                    xmlRequest = xmlReqTemplate.ReadToEnd();

                using (dynamicReqTemplate)
                    dynamicReq = dynamicReqTemplate.ReadToEnd();

                using (dynamicPurchaseWithInventoryWithBatch_InvList)
                    dynamicPurchaseWithInventoryWithBatch_InvListReq = dynamicPurchaseWithInventoryWithBatch_InvList.ReadToEnd();

                // The supplier credit amount is the sum of the Total column over all rows. For
                // example, totals of 100.50 and 200 give 300.50. A DBNull Total makes
                // Convert.ToDecimal throw.
                var total = 0M;

                // Every row of the group is summed, not just the header row, so the credit covers
                // the whole invoice.
                foreach (var row in rows) {
                    total = total + Convert.ToDecimal(row[Constants.Total]);
                }

                //For static elements
                var header_Row = rows[0];

                // Header fields come from rows[0] only; the values other rows hold in these
                // columns are ignored. An empty rows list fails at the rows[0] access.
                var buyerName = header_Row[Constants.CompanyName].ToString();
                var supplierName = header_Row[Constants.Supplier_Name].ToString();
                // String.Replace substitutes every occurrence of a placeholder. Text values are
                // passed through HandleSpecialCharacterForRequest first, while the numeric total
                // is inserted as is.
                xmlRequest = xmlRequest.Replace(Constants.DynamicMasterConfig.CompanyName, this.stringUtility.HandleSpecialCharacterForRequest(buyerName));
                // The invoice date is written as yyyyMMdd; a cell that cannot convert to a
                // DateTime makes the build throw.
                xmlRequest = xmlRequest.Replace(Constants.DynamicMasterConfig.InvoiceDate, Convert.ToDateTime(header_Row[Constants.Invoice_Date]).ToString("yyyyMMdd"));
                xmlRequest = xmlRequest.Replace(Constants.DynamicMasterConfig.InvoiceNumber, this.stringUtility.HandleSpecialCharacterForRequest(header_Row[Constants.Invoice_Number].ToString()));
                xmlRequest = xmlRequest.Replace(Constants.DynamicMasterConfig.SupplierName, this.stringUtility.HandleSpecialCharacterForRequest(supplierName));
                xmlRequest = xmlRequest.Replace(Constants.DynamicMasterConfig.SupplierCreditAmount, total.ToString());
                xmlRequest = xmlRequest.Replace(Constants.DynamicMasterConfig.Narration, this.stringUtility.HandleSpecialCharacterForRequest(header_Row[Constants.Narration].ToString()));
                xmlRequest = xmlRequest.Replace(Constants.DynamicMasterConfig.VoucherType, this.stringUtility.HandleSpecialCharacterForRequest(header_Row[Constants.Voucher_Type].ToString()));

                //Supplier Info
                var supplierLedger = this.GetPurchaseLedgerByName(supplierName);

                // A supplier name missing from the party ledgers aborts the build. The catch below
                // logs this exception and rethrows it.
                if (supplierLedger == null)
                    throw new Exception("Invalid Supplier Name.");

                // The address joins Address1 to Address5, skipping null parts, and puts a comma
                // before each part after Address1. For example, "A", "B", null, null, null gives
                // "A,B".
                var supplierAddressAppender = new StringBuilder();
                supplierAddressAppender.Append(supplierLedger.Address1 != null ? this.stringUtility.HandleSpecialCharacterForRequest(supplierLedger.Address1) : string.Empty);
                supplierAddressAppender.Append(supplierLedger.Address2 != null ? "," + this.stringUtility.HandleSpecialCharacterForRequest(supplierLedger.Address2) : string.Empty);
                supplierAddressAppender.Append(supplierLedger.Address3 != null ? "," + this.stringUtility.HandleSpecialCharacterForRequest(supplierLedger.Address3) : string.Empty);
                supplierAddressAppender.Append(supplierLedger.Address4 != null ? "," + this.stringUtility.HandleSpecialCharacterForRequest(supplierLedger.Address4) : string.Empty);
                supplierAddressAppender.Append(supplierLedger.Address5 != null ? "," + this.stringUtility.HandleSpecialCharacterForRequest(supplierLedger.Address5) : string.Empty);

                // TrimEnd removes commas at the very end of the joined text, including any that
                // the last escaped part itself ends with.
                var supplierAddress = supplierAddressAppender.ToString().TrimEnd(',');
                // supplierAddress1 is never filled from the ledger, so the SupplierAddress1
                // placeholder always receives an empty value.
                var supplierAddress1 = string.Empty;
                var supplierState = supplierLedger.State;
                var supplierGSTIN = supplierLedger.PartyGSTIN;
                // The place of supply comes from the sheet and falls back to the supplier ledger's
                // state when the cell is blank or whitespace.
                var supplyPlaceState = header_Row[Constants.Place_of_Supply].ToString();

                if (string.IsNullOrWhiteSpace(supplyPlaceState)) {
                    supplyPlaceState = supplierState;
                }

                // A GSTIN typed in the sheet overrides the one stored on the supplier ledger; a
                // blank cell keeps the ledger value.
                var gstinNumberExtractedFromXls = header_Row[Constants.Supplier_GSTIN].ToString();

                if (!string.IsNullOrWhiteSpace(gstinNumberExtractedFromXls)) {
                    supplierGSTIN = gstinNumberExtractedFromXls;
                }

                // The numbered placeholder is replaced before the plain SupplierAddress one. If
                // the plain placeholder text is contained in the numbered one, this order stops
                // the shorter replace from splitting it.
                xmlRequest = xmlRequest.Replace(Constants.DynamicMasterConfig.SupplierAddress1, this.stringUtility.HandleSpecialCharacterForRequest(supplierAddress1));
                // The address parts were already escaped one by one, so the joined text is
                // inserted without a second escaping pass.
                xmlRequest = xmlRequest.Replace(Constants.DynamicMasterConfig.SupplierAddress, supplierAddress);
                xmlRequest = xmlRequest.Replace(Constants.DynamicMasterConfig.SupplierState, this.stringUtility.HandleSpecialCharacterForRequest(supplierState));
                xmlRequest = xmlRequest.Replace(Constants.DynamicMasterConfig.SupplierGSTIN, this.stringUtility.HandleSpecialCharacterForRequest(supplierGSTIN));
                xmlRequest = xmlRequest.Replace(Constants.DynamicMasterConfig.PlaceOfSupply, this.stringUtility.HandleSpecialCharacterForRequest(supplyPlaceState));

                //Buyers Info
                var buyersInfo = this.GetCompanyMaster(buyerName);
                // The four numbered buyer address placeholders are blanked, and the whole company
                // address goes into BuyerAddress. They are replaced first for the same reason as
                // the supplier address order.
                xmlRequest = xmlRequest.Replace(Constants.DynamicMasterConfig.BuyerAddress1, string.Empty);
                xmlRequest = xmlRequest.Replace(Constants.DynamicMasterConfig.BuyerAddress2, string.Empty);
                xmlRequest = xmlRequest.Replace(Constants.DynamicMasterConfig.BuyerAddress3, string.Empty);
                xmlRequest = xmlRequest.Replace(Constants.DynamicMasterConfig.BuyerAddress4, string.Empty);
                // buyersInfo is null when no company matches buyerName, and reading Address from
                // it then throws a NullReferenceException.
                xmlRequest = xmlRequest.Replace(Constants.DynamicMasterConfig.BuyerAddress, this.stringUtility.HandleSpecialCharacterForRequest(buyersInfo.Address));

                // A state containing "Not Applicable" is blanked. This edits the CompanyMaster
                // object held in the cached companies list, so later lookups of that company see
                // an empty StateName.
                if (!string.IsNullOrWhiteSpace(buyersInfo.StateName) && buyersInfo.StateName.Contains("Not Applicable")) {
                    buyersInfo.StateName = string.Empty;
                }

                xmlRequest = xmlRequest.Replace(Constants.DynamicMasterConfig.BuyerState, this.stringUtility.HandleSpecialCharacterForRequest(buyersInfo.StateName));
                xmlRequest = xmlRequest.Replace(Constants.DynamicMasterConfig.BuyerEmail, this.stringUtility.HandleSpecialCharacterForRequest(buyersInfo.EMailAddress));

                // CompanyState receives the same, possibly blanked, state that was used for
                // BuyerState.
                xmlRequest = xmlRequest.Replace(Constants.DynamicMasterConfig.CompanyGSTIN, this.stringUtility.HandleSpecialCharacterForRequest(buyersInfo.GSTRegistrationNumber));
                xmlRequest = xmlRequest.Replace(Constants.DynamicMasterConfig.CompanyState, this.stringUtility.HandleSpecialCharacterForRequest(buyersInfo.StateName));

                //IGST LEDGERS
                var taxLedgers = new List<string>();

                // Ledger columns are located by position: they must sit right after the
                // "Inventory_Amount" column in the row's table. If that column is absent, the
                // Columns indexer returns null and Ordinal throws.
                var index_InventoryAmount = header_Row.Table.Columns["Inventory_Amount"].Ordinal; // index of Inventory amount

                // The number of ledger columns is the total of expense, tax and round-off input
                // ledgers. For example, with Inventory_Amount at ordinal 10 and counts 2, 3 and 1,
                // columns 11 to 16 are taken.
                var inputLedgers = this.PreProcessorLoader.GetInputLedgers();
                var expenseLedgersCount = inputLedgers[Constants.ExpenseLedger].Count();
                var taxLedgersCount = inputLedgers[Constants.TaxLedger].Count();
                var roundOffLedgersCount = inputLedgers[Constants.RoundOffLedger].Count();

                for (var i = index_InventoryAmount + 1; i <= index_InventoryAmount + expenseLedgersCount + taxLedgersCount + roundOffLedgersCount; i++) {
                    taxLedgers.Add(header_Row.Table.Columns[i].ColumnName);
                }

                //Tax Ledgers Data Table
                var taxDataTable = new DataTable();

                // Add Columns
                foreach (var taxLedger in taxLedgers) {
                    // The columns are string-typed so a column with no values can stay blank,
                    // which differs from a zero sum. The single row added below holds the running
                    // sums.
                    taxDataTable.Columns.Add(taxLedger, typeof(string));
                }

                // Add Row
                taxDataTable.Rows.Add(taxDataTable.NewRow());

                //Calculate sum of IGST 
                var taxRow = taxDataTable.Rows[0];

                // Each ledger column is summed across all rows, and blank cells are skipped. For
                // example, 18, blank and 9 give "27". The sum is stored as text and parsed back at
                // each step.
                foreach (var col in taxLedgers) {
                    foreach (var row in rows) {
                        if (!string.IsNullOrWhiteSpace(row[col].ToString())) {
                            if (!string.IsNullOrWhiteSpace(taxRow[col].ToString())) {
                                taxRow[col] = Convert.ToDecimal(taxRow[col].ToString()) + Convert.ToDecimal(row[col].ToString());
                            }
                            else {
                                taxRow[col] = Convert.ToDecimal(row[col].ToString());
                            }
                        }
                    }
                }

                //Calculate IGST and update
                foreach (var col in taxLedgers) {
                    // A sum that is blank or parses to exactly zero adds no ledger entry to the
                    // request.
                    if (!string.IsNullOrWhiteSpace(taxRow[col].ToString())) {
                        if (decimal.TryParse(taxRow[col].ToString(), out decimal val)) {
                            if (decimal.Zero.Equals(val))
                                continue;
                        }

                        // Each new block is inserted just after the last closing
                        // LEDGERENTRIES.LIST tag, so blocks appear in column order after the
                        // template's own entries. The skeleton must contain that tag.
                        var index = xmlRequest.LastIndexOf("</LEDGERENTRIES.LIST>") + "</LEDGERENTRIES.LIST>".Length;
                        xmlRequest = xmlRequest.Insert(index, dynamicReq);

                        //Calculate and assign values
                        xmlRequest = xmlRequest.Replace(Constants.DynamicMasterConfig.PurchaseLedgerName, this.stringUtility.HandleSpecialCharacterForRequest(col));
                        // The Replace calls above act on the whole request, yet they fill only the
                        // block just inserted. This works because every earlier block already had
                        // its placeholders replaced.
                        var igstAmount = Convert.ToDecimal(taxRow[col]);
                        // The summed amount is negated, so 27 becomes -27, while the supplier
                        // credit total stays positive.
                        igstAmount *= -1;
                        xmlRequest = xmlRequest.Replace(Constants.DynamicMasterConfig.PurchaseAmount, igstAmount.ToString());
                    }
                }

                // Inventory blocks are collected here in row order and inserted into the request
                // in one step after the loop.
                var AllInventoryRequest = string.Empty;
                foreach (var row in rows) {
                    // A fresh copy of the inventory template is taken for each row, so one row's
                    // replacements never carry over into the next.
                    var modifiedDynamicPurchaseWithInventoryWithBatch_InvListReq = dynamicPurchaseWithInventoryWithBatch_InvListReq;
                    var inventoryName = row[Constants.Inventory_Name].ToString();
                    var inventoryQty = row[Constants.Inventory_Qty].ToString();
                    var inventoryRate = row[Constants.Inventory_Rate].ToString();
                    var inventoryUOM = row[Constants.Inventory_UOM].ToString();
                    // Inventory_Amount must hold a number; a blank cell makes Convert.ToDecimal
                    // throw a FormatException.
                    var inventoryAmount = Convert.ToDecimal(row[Constants.Inventory_Amount].ToString());

                    // When their cells are blank, the dates stay empty and the godown and batch
                    // fall back to the defaults set here.
                    string mfgDate = string.Empty;
                    string expDate = string.Empty;
                    string godownName = "Main Location"; //getting default godown
                    string batchNumber = "Primary Batch"; //getting default batch number

                    if (!string.IsNullOrWhiteSpace(row[Constants.Mfg_Date].ToString())) {
                        // The manufacturing date is written as yyyyMMdd, while the expiry date
                        // below uses dd-MMM-yy. The month abbreviation in the expiry date follows
                        // the current culture.
                        mfgDate = Convert.ToDateTime(row[Constants.Mfg_Date]).ToString("yyyyMMdd");
                    }

                    if (!string.IsNullOrWhiteSpace(row[Constants.Expiry_Date].ToString())) {
                        expDate = Convert.ToDateTime(row[Constants.Expiry_Date]).ToString("dd-MMM-yy");
                    }

                    //Getting godown name from sheet
                    if (!string.IsNullOrWhiteSpace(row[Constants.Godown_Name].ToString())) {
                        godownName = row[Constants.Godown_Name].ToString();
                    }

                    // Getting batch number from file

                    if (!string.IsNullOrWhiteSpace(row[Constants.Batch_Number].ToString())) {
                        batchNumber = row[Constants.Batch_Number].ToString();
                    }
                    // The inventory amount is negated like the tax sums, so 500 becomes -500.
                    inventoryAmount *= -1;
                    var ledgerName = row[Constants.Purchase_Ledger_Name].ToString();
                    modifiedDynamicPurchaseWithInventoryWithBatch_InvListReq = modifiedDynamicPurchaseWithInventoryWithBatch_InvListReq.Replace(Constants.DynamicMasterConfig.InventoryName, this.stringUtility.HandleSpecialCharacterForRequest(inventoryName));
                    // Rate and quantity are inserted as raw cell text without escaping, while the
                    // name, unit, ledger, godown and batch are escaped.
                    modifiedDynamicPurchaseWithInventoryWithBatch_InvListReq = modifiedDynamicPurchaseWithInventoryWithBatch_InvListReq.Replace(Constants.DynamicMasterConfig.InventoryRate, inventoryRate);
                    modifiedDynamicPurchaseWithInventoryWithBatch_InvListReq = modifiedDynamicPurchaseWithInventoryWithBatch_InvListReq.Replace(Constants.DynamicMasterConfig.InventoryUOM, this.stringUtility.HandleSpecialCharacterForRequest(inventoryUOM));
                    modifiedDynamicPurchaseWithInventoryWithBatch_InvListReq = modifiedDynamicPurchaseWithInventoryWithBatch_InvListReq.Replace(Constants.DynamicMasterConfig.InventoryAmount, inventoryAmount.ToString());
                    modifiedDynamicPurchaseWithInventoryWithBatch_InvListReq = modifiedDynamicPurchaseWithInventoryWithBatch_InvListReq.Replace(Constants.DynamicMasterConfig.InventoryQty, inventoryQty);
                    modifiedDynamicPurchaseWithInventoryWithBatch_InvListReq = modifiedDynamicPurchaseWithInventoryWithBatch_InvListReq.Replace(Constants.DynamicMasterConfig.PurchaseLedgerName, this.stringUtility.HandleSpecialCharacterForRequest(ledgerName));
                    modifiedDynamicPurchaseWithInventoryWithBatch_InvListReq = modifiedDynamicPurchaseWithInventoryWithBatch_InvListReq.Replace(Constants.DynamicMasterConfig.GodownName, this.stringUtility.HandleSpecialCharacterForRequest(godownName));
                    modifiedDynamicPurchaseWithInventoryWithBatch_InvListReq = modifiedDynamicPurchaseWithInventoryWithBatch_InvListReq.Replace(Constants.DynamicMasterConfig.BatchNumber, this.stringUtility.HandleSpecialCharacterForRequest(batchNumber));
                    modifiedDynamicPurchaseWithInventoryWithBatch_InvListReq = modifiedDynamicPurchaseWithInventoryWithBatch_InvListReq.Replace(Constants.DynamicMasterConfig.MfgDate, mfgDate);
                    modifiedDynamicPurchaseWithInventoryWithBatch_InvListReq = modifiedDynamicPurchaseWithInventoryWithBatch_InvListReq.Replace(Constants.DynamicMasterConfig.ExpiryDate, expDate);
                    // The filled block is appended, so the final inventory list keeps the row
                    // order of the input.
                    AllInventoryRequest += modifiedDynamicPurchaseWithInventoryWithBatch_InvListReq;

                }

                // After the ledger loop, the last closing LEDGERENTRIES.LIST tag belongs to the
                // last inserted tax block, if there is one. All inventory blocks therefore follow
                // every ledger entry.
                var invIndex = xmlRequest.LastIndexOf("</LEDGERENTRIES.LIST>") + "</LEDGERENTRIES.LIST>".Length;

                xmlRequest = xmlRequest.Insert(invIndex, AllInventoryRequest);

                return xmlRequest;
            }
            catch (Exception ex) {
                // Any failure while building the request is logged here and rethrown, so the
                // caller receives the original exception.
                var msg = $"Exception while getting contra data. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(msg);
                throw;
            }
        }

        /// <summary>
        /// Show error message
        /// </summary>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try {
                // The given message is shown only when showDetailException is true. Otherwise a
                // fixed generic text replaces it.
                if (showDetailException) {
                    MessageBox.Show(message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else {
                    MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex) {
                _logger.Error($"Exception while showing error message dialog. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        private void ShowSuccessMessage(string message)
        {
            // Constants.Success is used as the dialog caption, with an information icon.
            MessageBox.Show(message, Constants.Success, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void PopulateStockItems()
        {
            try {
                // Stock items are fetched once and then cached. An empty result leaves the list
                // empty, so the next call fetches again.
                if (this.stockItems == null || this.stockItems.Count == 0) {
                    IInventoryBL objIInventoryBL = new InventoryBL();
                    this.stockItems = objIInventoryBL.GetAllInventories();

                    foreach (var item in this.stockItems) {
                        if (item != null && !string.IsNullOrWhiteSpace(item.BaseUnits)) {
                            // Base units are appended to whatever units already holds, skipping
                            // null items and blank units. The field must not be null at this
                            // point.
                            this.units.Add(item.BaseUnits);
                        }
                    }

                    // Distinct removes duplicate unit names collected across items and earlier
                    // calls.
                    this.units = this.units.Distinct().ToList();
                }
            }
            catch (Exception ex) {
                _logger.Error("Exception while populating stock names. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Clear Template file
        /// </summary>
        private void ClearTemplateFile()
        {
            try {
                // If the company template file does not exist, the method does nothing and nothing
                // is saved.
                if (this.fileUtility.IsFileExists(this.CompanyTemplateFilePath)) {
                    using (var excelEngine = new Syncfusion.XlsIO.ExcelEngine()) {
                        Syncfusion.XlsIO.IApplication application = excelEngine.Excel;
                        application.DefaultVersion = Syncfusion.XlsIO.ExcelVersion.Excel2016;
                        application.Workbooks.Add(CompanyTemplateFilePath);
                        Syncfusion.XlsIO.IWorkbook workBook = application.Workbooks[0];
                        Syncfusion.XlsIO.IWorksheet currentWorksheet = workBook.Worksheets[0];

                        // Worksheets from index 2 onward are cleared, and the first two sheets are
                        // left as they are.
                        for (int index = 2; index < workBook.Worksheets.Count; index++) {
                            workBook.Worksheets[index].Clear();
                        }
                        //// Clear Inital Rows (Do not clear the header row)

                        // Clear it by getting actual column and row count from spread sheet
                        var maxColumnCount = currentWorksheet.UsedRange.Columns.Count();
                        var maxRowOftemplateFile = currentWorksheet.UsedRange.Rows.Count();
                        // Rows from actualDataStartRow down are cleared, keeping the header rows
                        // above, and data validations are then removed down to maxRowCount.
                        currentWorksheet.Range[actualDataStartRow, 1, maxRowOftemplateFile, maxColumnCount].Clear();

                        // Clear by Data Validation
                        currentWorksheet.Range[actualDataStartRow, 1, maxRowCount, maxColumnCount].Clear(Syncfusion.XlsIO.ExcelClearOptions.ClearDataValidations);

                        // The cleared workbook is written over the same company template path.
                        workBook.SaveAs(CompanyTemplateFilePath);
                    }
                }
            }
            catch (Exception ex) {
                _logger.Error("Excpetion while clearing the template file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void SaveTemplateFile()
        {
            try {
                // The company folder is created before SaveAs so the target path exists.
                this.fileUtility.CreateFolder(this.CompanyTemplateFolderPath);
                // The filled sheet is saved to the company folder before the data rows of that
                // company template are cleared. Reversing the order would save an empty sheet.
                this.purchaseWithInventoryWithBatchSpreadSheet.SaveAs(this.CompanyTemplateFilePath);
                this.ClearTemplateFile();
            }
            catch (Exception ex) {
                // Unlike the other methods, this one does not rethrow: a save failure is logged
                // and the caller carries on.
                _logger.Error("Exception while saving template file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        private void ClearRequiredLedgers()
        {
            // The same six keys are removed here that PopulateRequiredLedgers fills only when they
            // are absent. Calling this method first forces those ledgers to be fetched again.
            try {
                // Removing the old ledgers
                if (this.ledgersMap.ContainsKey(Constants.TaxLedger)) {
                    ledgersMap.Remove(Constants.TaxLedger);
                }

                if (this.ledgersMap.ContainsKey(Constants.PurchaseAndExpenseLedger)) {
                    ledgersMap.Remove(Constants.PurchaseAndExpenseLedger);
                }

                if (this.ledgersMap.ContainsKey(Constants.PurchaseLedger)) {
                    ledgersMap.Remove(Constants.PurchaseLedger);
                }

                if (this.ledgersMap.ContainsKey(Constants.PurchasePartyNameLedgers)) {
                    ledgersMap.Remove(Constants.PurchasePartyNameLedgers);
                }

                if (this.ledgersMap.ContainsKey(Constants.ExpenseLedgers)) {
                    ledgersMap.Remove(Constants.ExpenseLedgers);
                }
                if (this.ledgersMap.ContainsKey(Constants.PurchaseRoundingOffLedgers)) {
                    ledgersMap.Remove(Constants.PurchaseRoundingOffLedgers);
                }
            }
            catch (Exception ex) {
                _logger.Error("Exception while clearing required ledgers. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void PopulateRequiredLedgers()
        {
            try {
                // Each of the six keys is fetched only when it is missing, so entries already
                // cached are left unchanged.
                ILedgerBL objILedgerBL = new LedgerBL();

                if (!this.ledgersMap.ContainsKey(Constants.TaxLedger)) {
                    ledgersMap[Constants.TaxLedger] = objILedgerBL.GetAllTaxesLedgers();
                }

                if (!this.ledgersMap.ContainsKey(Constants.PurchaseAndExpenseLedger)) {
                    ledgersMap[Constants.PurchaseAndExpenseLedger] = objILedgerBL.GetAllPurchaseLedgerNames();
                }

                if (!this.ledgersMap.ContainsKey(Constants.PurchaseLedger)) {
                    ledgersMap[Constants.PurchaseLedger] = objILedgerBL.GetPurchaseLedgerNames();
                }

                if (!this.ledgersMap.ContainsKey(Constants.PurchasePartyNameLedgers)) {
                    ledgersMap[Constants.PurchasePartyNameLedgers] = objILedgerBL.GetPurchaseLedgerForPartyName();
                }

                if (!this.ledgersMap.ContainsKey(Constants.ExpenseLedgers)) {
                    ledgersMap[Constants.ExpenseLedgers] = objILedgerBL.GetAllExpenseLedgers();
                }

                if (!this.ledgersMap.ContainsKey(Constants.PurchaseRoundingOffLedgers)) {
                    ledgersMap[Constants.PurchaseRoundingOffLedgers] = objILedgerBL.GetRoundingOffLedgerNames();
                }
            }
            catch (Exception ex) {
                _logger.Error("Exception while populating party names. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private List<CompanyMaster> GetCompanyList()
        {
            try {
                // Companies are fetched once and cached. An empty result leads to another fetch on
                // the next call.
                if (this.companies == null || this.companies.Count == 0) {
                    ICompanyBL objCompanyBL = new CompanyBL();
                    this.companies = objCompanyBL.GetAllCompanies();
                }

                return this.companies;
            }
            catch (Exception ex) {
                _logger.Error("Exception while getting copany list. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void SetSupplierNameDropdownValues()
        {
            try {
                // Without loaded party ledgers, the method returns early and the template workbook
                // is neither changed nor saved.
                if (!ledgersMap.ContainsKey(Constants.PurchasePartyNameLedgers)) {
                    return;
                }
                using (var excelEngine = new Syncfusion.XlsIO.ExcelEngine()) {
                    Syncfusion.XlsIO.IApplication application = excelEngine.Excel;
                    application.DefaultVersion = Syncfusion.XlsIO.ExcelVersion.Excel2016;
                    // The CSV template workbook is opened from disk, edited in memory and saved
                    // back to the same path at the end.
                    application.Workbooks.Add(CsvTemplateFilePath);
                    Syncfusion.XlsIO.IWorkbook workBook = application.Workbooks[0];
                    Syncfusion.XlsIO.IWorksheet currentWorksheet = workBook.Worksheets[0];

                    var firstRowIndex = actualDataStartRow;
                    // The validation range runs from actualDataStartRow down to the on-screen
                    // grid's row count, so it covers as many rows as the grid shows.
                    var lastRowIndex = this.purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                    var columnIndex = -1;

                    if (lastRowIndex > 0) {
                        var totalColumn = currentWorksheet.UsedRange.Columns.Count();

                        // Find dynamic column;
                        for (int i = 1; i < totalColumn; i++) {
                            // The header row just above actualDataStartRow is searched for
                            // Supplier_Name, ignoring case. Columns are scanned from 1 up to, but
                            // not including, the used column count.
                            if (Convert.ToString(Constants.Supplier_Name).ToUpper().Equals(currentWorksheet.Range[actualDataStartRow - 1, i].Value.ToUpper())) {
                                columnIndex = i;
                                break;
                            }
                        }
                    }
                    if (columnIndex != -1) {
                        // The dropdown applies to that single column, from firstRowIndex through
                        // lastRowIndex.
                        Syncfusion.XlsIO.IDataValidation dataValidation = currentWorksheet.Range[firstRowIndex, columnIndex, lastRowIndex, columnIndex].DataValidation;

                        // Supplier names are sorted so the dropdown list appears in alphabetical
                        // order.
                        var suppliers = this.ledgersMap[Constants.PurchasePartyNameLedgers].Select(l => l.Name).ToList();
                        suppliers.Sort();

                        // The hidden list sheet is created once and then cleared and refilled on
                        // every call, so the list always matches the current ledgers.
                        if (workBook.Worksheets.Where(w => "PURCHASE_PARTYNAME_LEDGERS".Equals(w.Name)).Count() == 0) {
                            workBook.Worksheets.Create("PURCHASE_PARTYNAME_LEDGERS");
                        }

                        Syncfusion.XlsIO.IWorksheet workSheet = workBook.Worksheets["PURCHASE_PARTYNAME_LEDGERS"];
                        workSheet.Clear();
                        workSheet.Visibility = Syncfusion.XlsIO.WorksheetVisibility.Hidden;

                        // When there are no names, no list validation is set, but the cleared
                        // hidden sheet is still saved.
                        if (suppliers.Count > 0) {
                            Syncfusion.XlsIO.IRange firstColumn = workSheet.Range;
                            int rowCounter = 0;

                            foreach (string cellVal in suppliers) {
                                // The pre-increment makes the names start at row 1, since ranges
                                // are 1-based; three names fill A1 to A3.
                                firstColumn[++rowCounter, 1].Value = cellVal;
                            }

                            // The validation takes its list from the hidden sheet's used range.
                            // With the error box turned off, values not in the list are accepted
                            // without an alert.
                            dataValidation.AllowType = Syncfusion.XlsIO.ExcelDataType.List;
                            dataValidation.DataRange = workSheet.UsedRange;
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ErrorStyle = Syncfusion.XlsIO.ExcelErrorStyle.Warning;
                        }
                    }

                    // The workbook is saved even when no matching column was found, so a missing
                    // list sheet is not created then.
                    workBook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex) {
                _logger.Error($"Exception while setting supplier name dropdown values. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        private void SetGodownNameDropdownValues()
        {
            try {
                // Godowns are fetched once and cached. Unlike the supplier method, this one has no
                // early return, so the workbook is always opened and saved.
                if (this.Godowns == null || !this.Godowns.Any()) {
                    IGodownBL objIGodownBL = new GodownBL();
                    this.Godowns = objIGodownBL.GetAllGodowns();
                }
                using (var excelEngine = new Syncfusion.XlsIO.ExcelEngine()) {
                    Syncfusion.XlsIO.IApplication application = excelEngine.Excel;
                    application.DefaultVersion = Syncfusion.XlsIO.ExcelVersion.Excel2016;
                    application.Workbooks.Add(CsvTemplateFilePath);
                    Syncfusion.XlsIO.IWorkbook workBook = application.Workbooks[0];
                    Syncfusion.XlsIO.IWorksheet currentWorksheet = workBook.Worksheets[0];

                    var firstRowIndex = actualDataStartRow;
                    var lastRowIndex = this.purchaseWithInventoryWithBatchSpreadSheet.ActiveGrid.RowCount;
                    var columnIndex = -1;

                    if (lastRowIndex > 0) {
                        var totalColumn = currentWorksheet.UsedRange.Columns.Count();

                        // Find dynamic column;
                        for (int i = 1; i < totalColumn; i++) {
                            // The header must read "Godown_Name", ignoring case, and uses the same
                            // column range as the supplier search.
                            if ("Godown_Name".ToUpper().Equals(currentWorksheet.Range[actualDataStartRow - 1, i].Value.ToUpper())) {
                                columnIndex = i;
                                break;
                            }
                        }
                    }
                    if (columnIndex != -1) {
                        // The dropdown covers the godown column from firstRowIndex through the
                        // grid's row count.
                        Syncfusion.XlsIO.IDataValidation dataValidation = currentWorksheet.Range[firstRowIndex, columnIndex, lastRowIndex, columnIndex].DataValidation;

                        var godowns = this.Godowns.Select(g => g.Name).ToList();
                        godowns.Sort();

                        // The hidden GODOWNS sheet is created once, then cleared and refilled with
                        // the sorted names on each call.
                        if (workBook.Worksheets.Where(w => "GODOWNS".Equals(w.Name)).Count() == 0) {
                            workBook.Worksheets.Create("GODOWNS");
                        }

                        Syncfusion.XlsIO.IWorksheet workSheet = workBook.Worksheets["GODOWNS"];
                        workSheet.Clear();
                        workSheet.Visibility = Syncfusion.XlsIO.WorksheetVisibility.Hidden;

                        if (godowns.Count > 0) {
                            Syncfusion.XlsIO.IRange firstColumn = workSheet.Range;
                            int rowCounter = 0;

                            foreach (string cellVal in godowns) {
                                firstColumn[++rowCounter, 1].Value = cellVal;
                            }

                            // Godown names get the same list validation settings as supplier
                            // names, so typed godowns outside the list are accepted.
                            dataValidation.AllowType = Syncfusion.XlsIO.ExcelDataType.List;
                            dataValidation.DataRange = workSheet.UsedRange;
                            dataValidation.ShowErrorBox = false;
                            dataValidation.IsPromptBoxVisible = true;
                            dataValidation.ShowPromptBox = true;
                            dataValidation.ErrorStyle = Syncfusion.XlsIO.ExcelErrorStyle.Warning;
                        }
                    }

                    // The CSV template is overwritten with the updated godown validation and the
                    // hidden list sheet.
                    workBook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception ex) {
                _logger.Error($"Exception while setting godown dropdown values. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
    }
}
