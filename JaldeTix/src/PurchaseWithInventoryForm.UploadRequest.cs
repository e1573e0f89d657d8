/*
 * Turns uploaded spreadsheet rows into purchase voucher request XML, writes each upload's result
 * back into the on-screen grid, and keeps the workbook templates in step with the ledger lists.
 * Ledgers, companies and stock items are loaded from the business layer into form fields once
 * (ledgersMap, companies, stockItems, units) and reused. PopulateRequiredLedgers and
 * GetCompanyList must run before GetPurchaseWithInventoryRequest, because it reads
 * ledgersMap["PurchasePartyNameLedgers"] and the cached companies. The three dropdown setters each
 * reopen CsvTemplateFilePath, add a hidden list sheet and its validation, and save over the same
 * file, so calling them in turn builds up one file. Most methods log failures through _logger and
 * rethrow; SaveTemplateFile only logs, and ShowSuccessMessage has no handler.
 */
using TorbeZaWebClient;
using BusinessEntity;
using BusinessLayer;
using Newtonsoft.Json;
using PreProcessorLoader.Interface;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Utility.Interface;

namespace JaldeTix
{
    public partial class PurchaseWithInventoryForm : Form
    {
        #region Private Properties


        #endregion

        #region Private Methods

        /// <summary>
        /// Rows are matched by position: the n-th row of ResultDataTable goes to sheet row
        /// actualDataStartRow + n, so the table must keep the order and count of the uploaded rows.
        /// Only the exact string "Failed" counts as a failure and is painted red. Any other value,
        /// blank included, counts as a success and is painted green. For example, statuses Success,
        /// Failed, Success give successCount 2 and failedCount 1.
        /// </summary>
        private void PopulateUploadStatusDetails(out int successCount, out int failedCount)
        {
            try
            {
                int rowIndex = actualDataStartRow;
                // Both counters start at zero, so an empty ResultDataTable returns 0 and 0 and
                // writes nothing to the sheet.
                successCount = 0;
                failedCount = 0;
                foreach (DataRow row in ResultDataTable.Rows)
                {
                    string status = row["Status"].ToString();
                    purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value = status;
                    purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusCommentsColumnIndex].Value = row["StatusComments"].ToString();
                    // The colour, white font, centring and grid pattern are applied to the status
                    // cell only; the comments cell keeps whatever style it already had.
                    purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Color = "Failed".Equals(status) ? Color.Red : Color.Green;
                    purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Font.Color = ExcelKnownColors.White;
                    purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                    purchaseWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.FillPattern = ExcelPattern.Grid;
                    // Both edited cells are invalidated so the grid redraws them with the new
                    // values and style.
                    purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusColumnIndex);
                    purchaseWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusCommentsColumnIndex);
                    // rowIndex advances once for every result row, whatever its status, which
                    // keeps the positional match with the sheet.
                    rowIndex++;

                    if ("Failed".Equals(status))
                    {
                        failedCount += 1;
                    }
                    else
                    {
                        successCount += 1;
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while populating the upload status details. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Searches the cached "PurchasePartyNameLedgers" list, lowercasing both sides, so "ABC
        /// Traders" matches "abc traders". Returns null when no name matches. The key must already
        /// be in ledgersMap, as PopulateRequiredLedgers puts it there; otherwise the dictionary
        /// indexer throws, and the error is logged and rethrown.
        /// </summary>
        private Ledger GetPurchaseLedgerByName(string name)
        {
            try
            {
                return this.ledgersMap["PurchasePartyNameLedgers"].FirstOrDefault(p => name.ToLower().Equals(p.Name.ToLower()));
            }
            catch (Exception e)
            {
                string message = "Exception while getting purchase ledger for name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(e);
                _logger.Error(message);
                throw;
            }
        }

        /// <summary>
        /// Searches the companies cache filled by GetCompanyList for a CompanyName that equals
        /// companyName exactly. Unlike the ledger lookup, this comparison is case-sensitive, so
        /// "abc ltd" does not match "ABC Ltd". Returns null when nothing matches.
        /// </summary>
        private CompanyMaster GetCompanyMaster(string companyName)
        {
            try
            {
                return companies.FirstOrDefault(c => companyName.Equals(c.CompanyName));
            }
            catch (Exception e)
            {
                string message = "Exception while getting company name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(e);
                _logger.Error(message);
                throw;
            }
        }

        /// <summary>
        /// Builds one complete request for a single invoice from all of its rows. It loads three
        /// embedded templates and fills the header placeholders from the first row, the supplier
        /// ledger and the company. It then appends one ledger block for each non-zero summed ledger
        /// column, and finally one inventory block for each row. An empty list fails at rows[0],
        /// and that failure is logged and rethrown.
        /// </summary>
        private string GetPurchaseWithInventoryRequest(List<DataRow> rows)
        {
            try
            {                
                // Resource names are the default namespace plus the folder path. A name that does
                // not match makes GetManifestResourceStream return null, and the StreamReader
                // constructor then throws.
                var assembly = Assembly.GetExecutingAssembly();
                string request, ledgerTemplate, inventoryTemplate;

                //Purchase parent template
                using (var templateFileReader = new StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.PurchaseWithInventory.xml")))
                {
                    request = templateFileReader.ReadToEnd();
                }

                //Purchase LEdger template
                using (var templateFileReader = new StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicPurchaseWithInventory.xml")))
                {
                    ledgerTemplate = templateFileReader.ReadToEnd();
                }
                //Purchase Inventory template
                using (var templateFileReader = new StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicPurchaseWithInventory_InvList.xml")))
                {
                    inventoryTemplate = templateFileReader.ReadToEnd();
                }

                // The supplier credit is the sum of every row's Total; for example, Totals of 100
                // and 50.50 give 150.50. A Total that does not convert to a decimal makes
                // Convert.ToDecimal throw, and the whole request fails.
                decimal supplierCredit = 0;
                foreach (DataRow row in rows)
                {
                    supplierCredit += Convert.ToDecimal(row["Total"]);
                }

                // Company, supplier, date, invoice number, narration and voucher type are read
                // from the first row only, so later rows of the invoice are expected to carry the
                // same values.
                var invoiceRow = rows[0];
                var companyName = invoiceRow["CompanyName"].ToString();
                var supplierName = invoiceRow["Supplier_Name"].ToString();

                request = request.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(companyName));

                var invoiceDate = Convert.ToDateTime(invoiceRow["Invoice_Date"]);

                // The invoice date is written as eight digits, year then month then day, with no
                // separators.
                request = request.Replace("@InvoiceDate", invoiceDate.ToString("yyyyMMdd"));

                request = request.Replace("@InvoiceNumber", stringUtility.HandleSpecialCharacterForRequest(invoiceRow["Invoice_Number"].ToString()));

                request = request.Replace("@SupplierName", stringUtility.HandleSpecialCharacterForRequest(supplierName));

                request = request.Replace("@SupplierCreditAmount", supplierCredit.ToString());

                request = request.Replace("@Narration", stringUtility.HandleSpecialCharacterForRequest(invoiceRow["Narration"].ToString()));

                request = request.Replace("@VoucherType", stringUtility.HandleSpecialCharacterForRequest(invoiceRow["Voucher_Type"].ToString()));

                // A supplier name that is not among the party ledgers stops the request with
                // "Invalid Supplier Name.", which the catch logs and rethrows to the caller.
                var supplierLedger = GetPurchaseLedgerByName(supplierName);

                if (supplierLedger == null)
                {
                    throw new Exception("Invalid Supplier Name.");
                }

                // Address parts are escaped one by one and joined with commas, and null parts are
                // skipped. For example, Address1 "12 Main St", Address2 null and Address3 "Pune"
                // give "12 Main St,Pune". An empty final part leaves a trailing comma, which
                // TrimEnd removes. The joined text is already escaped, so it is inserted at
                // @SupplierAddress without a second escape.
                StringBuilder supplierAddress = new StringBuilder();

                supplierAddress.Append(supplierLedger.Address1 != null ? stringUtility.HandleSpecialCharacterForRequest(supplierLedger.Address1) : string.Empty);

                supplierAddress.Append(supplierLedger.Address2 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(supplierLedger.Address2) : string.Empty);

                supplierAddress.Append(supplierLedger.Address3 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(supplierLedger.Address3) : string.Empty);

                supplierAddress.Append(supplierLedger.Address4 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(supplierLedger.Address4) : string.Empty);

                supplierAddress.Append(supplierLedger.Address5 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(supplierLedger.Address5) : string.Empty);

                string address = supplierAddress.ToString().TrimEnd(',');

                // address1 stays empty; its only use is to fill @SupplierAddress1.
                string address1 = string.Empty;
                string state = supplierLedger.State;

                string supplierGSTIN = supplierLedger.PartyGSTIN;
                // When the row's Place_of_Supply is blank, the ledger's state is used instead.
                // When the row gives a Supplier_GSTIN, it overrides the GSTIN stored on the
                // ledger.
                string placeOfSupply = invoiceRow["Place_of_Supply"].ToString();

                if (string.IsNullOrWhiteSpace(placeOfSupply)) placeOfSupply = state;

                var gstIN = invoiceRow["Supplier_GSTIN"].ToString();

                if (!string.IsNullOrWhiteSpace(gstIN))
                {
                    supplierGSTIN = gstIN;
                }

                // @SupplierAddress1 must be replaced before @SupplierAddress, because the shorter
                // placeholder is a prefix of the longer one. In the reverse order,
                // "@SupplierAddress1" would become the address text followed by a stray "1".
                request = request.Replace("@SupplierAddress1", stringUtility.HandleSpecialCharacterForRequest(address1));

                request = request.Replace("@SupplierAddress", address);

                request = request.Replace("@SupplierState", stringUtility.HandleSpecialCharacterForRequest(state));

                request = request.Replace("@SupplierGSTIN", stringUtility.HandleSpecialCharacterForRequest(supplierGSTIN));

                request = request.Replace("@PlaceOfSupply", stringUtility.HandleSpecialCharacterForRequest(placeOfSupply));

                var buyer = GetCompanyMaster(companyName);

                // The same prefix rule applies here: @BuyerAddress1 to @BuyerAddress4 are blanked
                // first, so the later @BuyerAddress replacement only hits the plain placeholder.
                request = request.Replace("@BuyerAddress1", string.Empty);

                request = request.Replace("@BuyerAddress2", string.Empty);

                request = request.Replace("@BuyerAddress3", string.Empty);

                request = request.Replace("@BuyerAddress4", string.Empty);

                request = request.Replace("@BuyerAddress", stringUtility.HandleSpecialCharacterForRequest(buyer.Address));

                // A state name containing "Not Applicable" is blanked before it is used, so both
                // @BuyerState and @CompanyState receive an empty value.
                if(!string.IsNullOrWhiteSpace(buyer.StateName) && buyer.StateName.Contains("Not Applicable"))
                {
                    buyer.StateName = string.Empty;
                }

                request = request.Replace("@BuyerState", stringUtility.HandleSpecialCharacterForRequest(buyer.StateName));

                request = request.Replace("@BuyerEmail", stringUtility.HandleSpecialCharacterForRequest(buyer.EMailAddress));

                request = request.Replace("@CompanyGSTIN", stringUtility.HandleSpecialCharacterForRequest(buyer.GSTRegistrationNumber));

                request = request.Replace("@CompanyState", stringUtility.HandleSpecialCharacterForRequest(buyer.StateName));

                // Ledger columns are found by position. They are the columns right after
                // Inventory_Amount, one for each expense, tax and round-off ledger counted from
                // GetInputLedgers. For example, with Inventory_Amount at ordinal 10 and 2 expense,
                // 3 tax and 1 round-off ledgers, ordinals 11 to 16 are read. The table's column
                // order must match those counts, or the wrong columns are summed.
                List<string> columns = new List<string>();
                int rowAfterStart = invoiceRow.Table.Columns["Inventory_Amount"].Ordinal; //Start adding ledger entries after Inventory_Amount column.
                var inputLedgers = PreProcessorLoader.GetInputLedgers();
                int expenseLedgerCount = inputLedgers["ExpenseLedger"].Count();
                int taxLedgerCount = inputLedgers["TaxLedger"].Count();
                int roundOffLedgerCount = inputLedgers["RoundOffLedger"].Count();

                for (int i = rowAfterStart + 1; i <= (rowAfterStart + expenseLedgerCount + taxLedgerCount + roundOffLedgerCount); i++)
                {
                    columns.Add(invoiceRow.Table.Columns[i].ColumnName);
                }

                // A one-row string table holds the running total for each ledger column across all
                // rows of the invoice. Blank cells are skipped, so values "9" and "4.5" on two
                // rows sum to 13.5. A column that is blank on every row stays blank and produces
                // no ledger entry.
                DataTable ledgerTable = new DataTable();

                foreach (string col in columns)
                {
                    ledgerTable.Columns.Add(col, typeof(string));
                }

                ledgerTable.Rows.Add(ledgerTable.NewRow());

                DataRow ledgerRow = ledgerTable.Rows[0];

                foreach (string col in columns)
                {
                    foreach (DataRow row in rows)
                    {
                        if (!string.IsNullOrWhiteSpace(row[col].ToString()))
                        {
                            if (!string.IsNullOrWhiteSpace(ledgerRow[col].ToString()))
                            {
                                ledgerRow[col] = Convert.ToDecimal(ledgerRow[col].ToString()) + Convert.ToDecimal(row[col].ToString());
                            }
                            else
                            {
                                ledgerRow[col] = Convert.ToDecimal(row[col].ToString());
                            }
                        }
                    }
                }

                // Each non-blank total becomes one ledger block named after its column header. A
                // total that sums to exactly zero, such as 5 plus -5, is skipped.
                foreach (var col in columns)
                {
                    if (!string.IsNullOrWhiteSpace(ledgerRow[col].ToString()))
                    {
                        //skip ledger entries whose value is 0
                        if (decimal.TryParse(ledgerRow[col].ToString(), out decimal colValue))
                        {
                            decimal zero = 0M;

                            if (zero.Equals(colValue))
                            {
                                continue;
                            }
                        }
                        // Each block is inserted right after the last closing LEDGERENTRIES.LIST
                        // tag, so blocks come out in column order. Its placeholders are then
                        // filled with a Replace over the whole request. This relies on the newly
                        // inserted block being the only holder of @PurchaseLedgerName and
                        // @PurchaseAmount at that moment, so each block must be filled before the
                        // next one is inserted.
                        var lastEntryIndex = request.LastIndexOf("</LEDGERENTRIES.LIST>") + "</LEDGERENTRIES.LIST>".Length;

                        request = request.Insert(lastEntryIndex, ledgerTemplate);

                        request = request.Replace("@PurchaseLedgerName", stringUtility.HandleSpecialCharacterForRequest(col));

                        var ledgerAmount = Convert.ToDecimal(ledgerRow[col]);
                        // Ledger amounts are negated before writing; for example, a summed tax of
                        // 13.5 is written as -13.5, while the supplier credit above stays
                        // positive. Inventory amounts below follow the same sign rule.
                        ledgerAmount *= decimal.MinusOne;
                        request = request.Replace("@PurchaseAmount", ledgerAmount.ToString());
                    }
                }

                string invTemp = string.Empty;

                // Each row gets its own block, built from a fresh copy of the inventory template
                // so its placeholders are filled independently. The blocks are concatenated in row
                // order.
                foreach (DataRow row in rows)
                {
                    var invItem = inventoryTemplate;

                    var inventoryName = row["Inventory_Name"].ToString();

                    var quantity = row["Inventory_Qty"].ToString();

                    var rate = row["Inventory_Rate"].ToString();

                    var uom = row["Inventory_UOM"].ToString();

                    decimal amount = Convert.ToDecimal(row["Inventory_Amount"].ToString());
                    amount *= decimal.MinusOne;

                    var ledger = row["Purchase_Ledger_Name"].ToString();
                    decimal discountValue = 0M;
                    // A blank Discount becomes 0. Rate and quantity are inserted exactly as typed,
                    // without parsing or escaping, while the amount must parse as a decimal.
                    if (!string.IsNullOrWhiteSpace(row["Discount"].ToString()))
                    {
                        discountValue = Convert.ToDecimal(row["Discount"].ToString());
                    }

                    invItem = invItem.Replace("@InventoryName", stringUtility.HandleSpecialCharacterForRequest(inventoryName));
                    invItem = invItem.Replace("@InventoryRate", rate);
                    invItem = invItem.Replace("@InventoryUOM", stringUtility.HandleSpecialCharacterForRequest(uom));
                    invItem = invItem.Replace("@InventoryAmount", amount.ToString());
                    invItem = invItem.Replace("@InventoryQty", quantity);
                    invItem = invItem.Replace("@PurchaseLedgerName", stringUtility.HandleSpecialCharacterForRequest(ledger));
                    invItem = invItem.Replace("@Discount", discountValue.ToString());


                    invTemp += invItem;
                }

                // The inventory blocks go in once, after the last closing LEDGERENTRIES.LIST tag.
                // At this point that tag ends the last ledger block added above, so every
                // inventory entry follows every ledger entry.
                var lastIndex = request.LastIndexOf("</LEDGERENTRIES.LIST>") + "</LEDGERENTRIES.LIST>".Length;

                request = request.Insert(lastIndex, invTemp);

                return request;
            }
            catch (Exception e)
            {
                string message = "Exception while getting contra data. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(e);
                _logger.Error(message);
                throw;
            }
        }

        /// <summary>
        /// The given message is shown only when showDetailException is true. Otherwise it is
        /// ignored and a generic support notice appears, so callers must pass true for any text the
        /// user should read.
        /// </summary>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                if (showDetailException)
                {
                    MessageBox.Show(message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while showing error message dialog. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// There is no handler here, so a failure to show the dialog reaches the caller unlogged.
        /// </summary>
        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Retrieves all the stock items and collects their distinct base units
        /// </summary>
        private void PopulateStockItems()
        {
            try
            {
                // Items are loaded only while the cache is null or empty, so a load that returns
                // nothing is retried on the next call. units is appended to and then deduplicated,
                // so it must already be a list; for example, base units "Nos", "Kg", "Nos" leave
                // two entries.
                if (stockItems == null || stockItems.Count == 0)
                {
                    IInventoryBL inventoryBL = new InventoryBL();
                    stockItems = inventoryBL.GetAllInventories();
                    foreach (var item in stockItems)
                    {
                        if (item != null && !String.IsNullOrWhiteSpace(item.BaseUnits))
                        {
                            units.Add(item.BaseUnits);
                        }
                    }

                    units = units.Distinct().ToList();
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while populating stock names. Exception " + global::Utility.ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Resets the saved company copy to an empty template. It reopens the file, wipes the
        /// sheets from index 2 onward, removes the first sheet's rows from actualDataStartRow down,
        /// and saves over the same path. Rows above actualDataStartRow, such as the headers, are
        /// kept. Nothing happens when the file does not exist.
        /// </summary>
        private void ClearTemplateFile()
        {
            try
            {
                if (fileUtility.IsFileExists(CompanyTemplateFilePath))
                {
                    using (ExcelEngine excelEngine = new ExcelEngine())
                    {
                        IApplication application = excelEngine.Excel;
                        application.DefaultVersion = ExcelVersion.Excel2016;
                        application.Workbooks.Add(CompanyTemplateFilePath);
                        IWorkbook workbook = application.Workbooks[0];
                        IWorksheet worksheet = workbook.Worksheets[0];

                        //Clearing all other worksheets first
                        for (int i = 2; i < workbook.Worksheets.Count; i++)
                        {
                            workbook.Worksheets[i].Clear();
                        }
                        // lastRow and totalColumns come from the used range, so the first Clear
                        // removes content only within the filled area. The second Clear removes
                        // everything, formatting included, down to maxRowCount, which also covers
                        // styled rows beyond the used range.
                        var totalColumns = worksheet.UsedRange.Columns.Count();
                        var lastRow = worksheet.UsedRange.Rows.Count();
                        //Clearing all data from worksheet
                        worksheet.Range[actualDataStartRow, 1, lastRow, totalColumns].Clear();

                        //Clearing all formatted rows
                        worksheet.Range[actualDataStartRow, 1, maxRowCount, totalColumns].Clear(ExcelClearOptions.ClearAll);

                        workbook.SaveAs(CompanyTemplateFilePath);
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Excpetion while clearing the template file. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Saves the on-screen spreadsheet as the company copy, then resets that copy through
        /// ClearTemplateFile. Failures are logged but not rethrown, so the caller carries on even
        /// when the save or the clear failed.
        /// </summary>
        private void SaveTemplateFile()
        {
            try
            {
                // The folder is created before saving so SaveAs has a target. The data rows of the
                // company copy are cleared only after it is saved.
                fileUtility.CreateFolder(CompanyTemplateFolderPath);
                this.purchaseWithInventorySpreadSheet.SaveAs(CompanyTemplateFilePath);

                ClearTemplateFile();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while saving template file. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(e));
            }
        }

        /// <summary>
        /// Removes the six ledger lists that PopulateRequiredLedgers fills, skipping any key that
        /// is absent. To refresh the lists, call this and then PopulateRequiredLedgers, since that
        /// method never replaces a key that already exists.
        /// </summary>
        private void ClearRequiredLedgers()
        {
            try
            {
                if (ledgersMap.ContainsKey("TaxLedger"))
                {
                    ledgersMap.Remove("TaxLedger");
                }

                if (ledgersMap.ContainsKey("PurchaseAndExpenseLedger"))
                {
                    ledgersMap.Remove("PurchaseAndExpenseLedger");
                }

                if (ledgersMap.ContainsKey("PurchaseLedger"))
                {
                    ledgersMap.Remove("PurchaseLedger");
                }

                if (ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    ledgersMap.Remove("PurchasePartyNameLedgers");
                }

                if (ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ledgersMap.Remove("ExpenseLedgers");
                }

                if (ledgersMap.ContainsKey("PurchaseRoundingOffLedgers"))
                {
                    ledgersMap.Remove("PurchaseRoundingOffLedgers");
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while clearing required ledgers. Exception " + global::Utility.ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }
        /// <summary>
        /// Fetches each missing ledger list from the business layer and keeps the ones already
        /// present. GetPurchaseLedgerByName and the dropdown setters depend on these keys; the
        /// setters return without doing anything when their key is absent.
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                ILedgerBL ledgerBL = new LedgerBL();

                //Purchase section
                if (!ledgersMap.ContainsKey("TaxLedger"))
                {
                    ledgersMap["TaxLedger"] = ledgerBL.GetAllTaxesLedgers();
                }

                if (!ledgersMap.ContainsKey("PurchaseAndExpenseLedger"))
                {
                    ledgersMap["PurchaseAndExpenseLedger"] = ledgerBL.GetAllPurchaseLedgerNames();
                }

                if (!ledgersMap.ContainsKey("PurchaseLedger"))
                {
                    ledgersMap["PurchaseLedger"] = ledgerBL.GetPurchaseLedgerNames();
                }

                if (!ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    ledgersMap["PurchasePartyNameLedgers"] = ledgerBL.GetPurchaseLedgerForPartyName();
                }

                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ledgersMap["ExpenseLedgers"] = ledgerBL.GetAllExpenseLedgers();
                }

                if (!ledgersMap.ContainsKey("PurchaseRoundingOffLedgers"))
                {
                    ledgersMap["PurchaseRoundingOffLedgers"] = ledgerBL.GetRoundingOffLedgerNames();
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while populating party names. Exception " + global::Utility.ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Loads companies once and returns the cached list on later calls; an empty result is
        /// loaded again on the next call. GetCompanyMaster searches this same cache, so this method
        /// must run before it.
        /// </summary>
        private List<CompanyMaster> GetCompanyList()
        {
            try
            {
                if (companies == null || companies.Count == 0)
                {
                    ICompanyBL companyBL = new CompanyBL();
                    companies = companyBL.GetAllCompanies();
                }
                return companies;
            }
            catch (Exception e)
            {
                _logger.Error("Exception while getting copany list. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Finds the Supplier_Name header in the row just above actualDataStartRow and writes the
        /// sorted supplier ledger names to column A of a hidden helper sheet. It then binds a list
        /// validation on that column, from actualDataStartRow down to the grid's row count. The
        /// workbook is saved back to the same path even when no matching column is found.
        /// </summary>
        private void SetSupplierNameDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    return;
                }

                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    //Instantiate the spreadsheet creation engine.
                    IApplication application = excelEngine.Excel;

                    //Set the default application version as Excel 2016.
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    application.Workbooks.Add(CsvTemplateFilePath);
                    //Assign the workbook.
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];
                    int rowIndex = actualDataStartRow;
                    // The validated range ends at the on-screen grid's row count, not at the
                    // template's own used range.
                    int lastRow = this.purchaseWithInventorySpreadSheet.ActiveGrid.RowCount;
                    int columnIndex = -1;

                    {
                        if (lastRow > 0)
                        {
                            int totalColumns = worksheet.UsedRange.Columns.Count();

                            // Header matching ignores case, so "supplier_name" matches. The scan
                            // stops at the first match and covers columns 1 to one less than the
                            // used column count.
                            for (int col = 1; col < totalColumns; col++)
                            {
                                //Identify the column against the column name and set the value
                                if ("Supplier_Name".ToUpper().Equals(worksheet.Range[actualDataStartRow - 1, col].Value.ToUpper()))
                                {
                                    columnIndex = col;
                                    break;
                                }
                            }
                        }

                        if (columnIndex != -1)
                        {
                            var supplierDataValidation = worksheet.Range[rowIndex, columnIndex, lastRow, columnIndex].DataValidation;

                            var supplierNames = this.ledgersMap["PurchasePartyNameLedgers"].Select(l => l.Name).ToList();
                            supplierNames.Sort();
                            //Adding supplier names to a worksheet
                            if (workbook.Worksheets.Where(w => "PURCHASE_PARTYNAME_LEDGERS".Equals(w.Name)).Count() == 0)
                            {
                                workbook.Worksheets.Create("PURCHASE_PARTYNAME_LEDGERS");
                            }
                            IWorksheet supplierNameLedgerSheet = workbook.Worksheets["PURCHASE_PARTYNAME_LEDGERS"];
                            supplierNameLedgerSheet.Clear();
                            supplierNameLedgerSheet.Visibility = WorksheetVisibility.Hidden;

                            if (supplierNames.Count > 0)
                            {
                                var supplierNameRange = supplierNameLedgerSheet.Range;
                                {
                                    int i = 0;

                                    foreach (string supplierName in supplierNames)
                                    {
                                        supplierNameRange[++i, 1].Value = supplierName;
                                    }
                                }

                                supplierDataValidation.AllowType = ExcelDataType.User;
                                supplierDataValidation.DataRange = supplierNameLedgerSheet.UsedRange;
                                // The error box is turned off, so cells show the prompt and the
                                // list, but an entry outside the list raises no error dialog.
                                supplierDataValidation.ShowErrorBox = false;
                                supplierDataValidation.IsPromptBoxVisible = true;
                                supplierDataValidation.ShowPromptBox = true;
                                supplierDataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                            }
                        }

                        workbook.SaveAs(CsvTemplateFilePath);
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting supplier name dropdown values. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Does for round-off ledgers what the supplier method does, with differences. It matches
        /// the "Rounding Off" header in row 1 and collects every matching column, not just the
        /// first. For each match it validates only the single cell at row actualDataStartRow - 1 of
        /// that column. It clears and refills the hidden PURCHASE_ROUNDING_OFF_LEDGERS sheet with
        /// the sorted names.
        /// </summary>
        private void SetRoundingOffDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("PurchaseRoundingOffLedgers"))
                {
                    return;
                }

                List<int> columnIndex = new List<int>();

                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    //Instantiate the spreadsheet creation engine.
                    IApplication application = excelEngine.Excel;

                    //Set the default application version as Excel 2016.
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    application.Workbooks.Add(CsvTemplateFilePath);
                    //Assign the workbook.
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];

                    if (this.purchaseWithInventorySpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int totalColumns = worksheet.UsedRange.Columns.Count();

                        // Every column whose row-1 header equals "Rounding Off", in any case, is
                        // collected; the scan does not stop at the first match.
                        for (int col = 1; col < totalColumns; col++)
                        {
                            //Identify the column against the column name and set the value
                            if ("Rounding Off".ToUpper().Equals(worksheet.Range[1, col].Value.ToUpper()))
                            {
                                columnIndex.Add(col);
                            }
                        }
                    }


                    //Set the values in the respective cells                    
                    foreach (int colIndex in columnIndex)
                    {
                        var roundingOffDataValidation = worksheet.Range[actualDataStartRow - 1, colIndex].DataValidation;


                        var roundingOffLedgers = this.ledgersMap["PurchaseRoundingOffLedgers"].Select(l => l.Name).ToList();
                        roundingOffLedgers.Sort();
                        //Adding rounding off names to a worksheet
                        if (workbook.Worksheets.Where(w => "PURCHASE_ROUNDING_OFF_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("PURCHASE_ROUNDING_OFF_LEDGERS");
                        }
                        // The helper sheet is rebuilt inside the loop, so every matching column
                        // points at the same freshly written list. With two matching columns, the
                        // identical list is simply written twice.
                        IWorksheet roundingOffLedgerSheet = workbook.Worksheets["PURCHASE_ROUNDING_OFF_LEDGERS"];
                        roundingOffLedgerSheet.Clear();
                        roundingOffLedgerSheet.Visibility = WorksheetVisibility.Hidden;

                        if (roundingOffLedgers.Count > 0)
                        {
                            var expnameRange = roundingOffLedgerSheet.Range;
                            {
                                int i = 0;

                                foreach (string roundingOffName in roundingOffLedgers)
                                {
                                    expnameRange[++i, 1].Value = roundingOffName;
                                }
                            }

                            roundingOffDataValidation.AllowType = ExcelDataType.User;
                            roundingOffDataValidation.DataRange = roundingOffLedgerSheet.UsedRange;
                            roundingOffDataValidation.ShowErrorBox = false;
                            roundingOffDataValidation.IsPromptBoxVisible = true;
                            roundingOffDataValidation.ShowPromptBox = true;
                            roundingOffDataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }
                    // The file is saved whether or not any column matched, and it is saved to the
                    // same path it was loaded from.
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting expense dropdown values. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        /// <summary>
        /// Follows the round-off pattern, but matches the "Expenses / Income" header in row 1,
        /// reads "ExpenseLedgers" and fills the hidden EXPENSE_LEDGERS sheet. It loads
        /// CsvTemplateFilePath fresh and saves it again, so it keeps the sheets added by earlier
        /// setter calls.
        /// </summary>
        private void SetExpenseDropdownValues()
        {
            try
            {
                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    return;
                }

                List<int> columnIndex = new List<int>();

                using (ExcelEngine excelEngine = new ExcelEngine())
                {
                    //Instantiate the spreadsheet creation engine.
                    IApplication application = excelEngine.Excel;

                    //Set the default application version as Excel 2016.
                    application.DefaultVersion = ExcelVersion.Excel2016;

                    application.Workbooks.Add(CsvTemplateFilePath);
                    //Assign the workbook.
                    IWorkbook workbook = application.Workbooks[0];
                    IWorksheet worksheet = workbook.Worksheets[0];

                    if (this.purchaseWithInventorySpreadSheet.ActiveGrid.RowCount > 0)
                    {
                        int totalColumns = worksheet.UsedRange.Columns.Count();

                        for (int col = 1; col < totalColumns; col++)
                        {
                            //Identify the column against the column name and set the value
                            if ("Expenses / Income".ToUpper().Equals(worksheet.Range[1, col].Value.ToUpper()))
                            {
                                columnIndex.Add(col);
                            }
                        }
                    }


                    //Set the values in the respective cells                    
                    foreach (int colIndex in columnIndex)
                    {
                        // As with round-off, the validation covers only the cell at row
                        // actualDataStartRow - 1 of each matching column, not the data rows
                        // beneath it.
                        var expDataValidation = worksheet.Range[actualDataStartRow - 1, colIndex].DataValidation;


                        var expLedgers = this.ledgersMap["ExpenseLedgers"].Select(l => l.Name).ToList();
                        expLedgers.Sort();
                        //Adding Expense name to a worksheet
                        if (workbook.Worksheets.Where(w => "EXPENSE_LEDGERS".Equals(w.Name)).Count() == 0)
                        {
                            workbook.Worksheets.Create("EXPENSE_LEDGERS");
                        }
                        IWorksheet expLedgerSheet = workbook.Worksheets["EXPENSE_LEDGERS"];
                        // The list sheet is cleared before each refill, so expense names removed
                        // from the ledgers do not linger in the dropdown.
                        expLedgerSheet.Clear();
                        expLedgerSheet.Visibility = WorksheetVisibility.Hidden;

                        if (expLedgers.Count > 0)
                        {
                            var expnameRange = expLedgerSheet.Range;
                            {
                                int i = 0;

                                foreach (string expname in expLedgers)
                                {
                                    expnameRange[++i, 1].Value = expname;
                                }
                            }

                            expDataValidation.AllowType = ExcelDataType.User;
                            expDataValidation.DataRange = expLedgerSheet.UsedRange;
                            expDataValidation.ShowErrorBox = false;
                            expDataValidation.IsPromptBoxVisible = true;
                            expDataValidation.ShowPromptBox = true;
                            expDataValidation.ErrorStyle = ExcelErrorStyle.Warning;
                        }
                    }
                    workbook.SaveAs(CsvTemplateFilePath);
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception while setting expense dropdown values. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(e));
                throw;
            }
        }

        #endregion
    }
}
