/*
 * Fills in missing cells on the credit-note spreadsheet, checks it, and turns its rows into
 * request documents sent out invoice by invoice. The Verify and Upload handlers both check the
 * company first. Verify then fills blank voucher types and inventory units, and validates the
 * sheet into ResultDataTable. Upload reads that table, groups rows by Original_Invoice_Number, and
 * passes each group to Upload. Upload builds one request from embedded XML templates in
 * GetCreditNotesWithInventoryRequest, and then writes per-row Status and StatusComments. Those
 * statuses are counted and exported to a timestamped CSV at the end.
 */
using BusinessEntity;
using Syncfusion.Windows.Forms.Grid;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.CellGrid;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.XlsIO;
using global::Utility.ExceptionHelper;
using System.Text;
using JaldeTix.Helper;

namespace JaldeTix
{
    public partial class CreditNotesWithInventoryForm : Form
    {
        /// <summary>
        /// Writes a default child voucher type into every blank Voucher_Type cell of the data rows,
        /// and leaves cells the user already filled alone. With exactly one configured type, that
        /// type is used. With several, only an entry equal to "Credit Note" is used. If none is
        /// configured, the sheet is not touched.
        /// </summary>
        private void SetDefaultVoucherType()
        {
            try
            {
                // Single-type case: whatever the list holds at index zero becomes the default,
                // with no check on its text.
                if (this.creditNotesChildVoucherTypes != null && this.creditNotesChildVoucherTypes.Count() == 1)
                {
                    var childVoucherType = this.creditNotesChildVoucherTypes[0];
                    // The grid's row count bounds the scan below. The scan stops earlier at the
                    // first fully blank row.
                    int totalRowCount = (this.creditNotesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).RowCount;

                    if (totalRowCount > 0)
                    {
                        // The width of the header row in the used range decides both how many
                        // header cells are searched and how wide the blank-row test is.
                        int columnCount = this.creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                        // Get Child Voucher Type Index Column Index.
                        for (int k = 0; k < columnCount; k++)
                        {
                            // Headers sit in row 1. The column collection is zero-based while
                            // Range is one-based, so a match at k = 3 stores column index 4. The
                            // break keeps the first matching header.
                            if ("Voucher_Type".Equals(this.creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[k].DisplayText))
                            {
                                this.creditNoteChildVoucherTypeColumnIndex = k + 1;
                                break;
                            }
                        }

                        // Fill the same child voucher type for all column rows
                        for (int i = this.actualDataStartRow; i < (totalRowCount + 1); i++)
                        {
                            // Stop at the first empty row.
                            if (this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[i, 1, i, columnCount].IsBlank)
                            {
                                break;
                            }

                            // A value of -1 means the Voucher_Type header was not found, and then
                            // nothing is written. Only blank or whitespace cells are overwritten.
                            // InvalidateCell makes the grid repaint the changed cell.
                            if ((this.creditNoteChildVoucherTypeColumnIndex != -1) && string.IsNullOrWhiteSpace(this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[i, this.creditNoteChildVoucherTypeColumnIndex].Value))
                            {
                                this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[i, this.creditNoteChildVoucherTypeColumnIndex].Value = childVoucherType.ToString();
                                (this.creditNotesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(i, this.creditNoteChildVoucherTypeColumnIndex);
                            }
                        }
                    }
                }
                else if (this.creditNotesChildVoucherTypes != null && this.creditNotesChildVoucherTypes.Count() > 1)
                {
                    // With several types, the match must equal "Credit Note" exactly, including
                    // case. Any other entries are ignored.
                    var childVoucherType = this.creditNotesChildVoucherTypes.FirstOrDefault(s => s.Equals("Credit Note"));

                    // Without a matching entry, the method logs and returns early, so no
                    // Voucher_Type cell changes in this case.
                    if (string.IsNullOrWhiteSpace(childVoucherType))
                    {
                        this._logger.Info("creditNotesChildVoucherType is null, empty or whitespace. Not able to set Credit Note as Voucher Type.");
                        return;
                    }

                    int totalRowCount = (this.creditNotesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).RowCount;

                    if (totalRowCount > 0)
                    {
                        int columnCount = this.creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                        // Get Child Voucher Type Index Column Index.
                        for (int k = 0; k < columnCount; k++)
                        {
                            // This header search is the same as in the single-type branch and also
                            // keeps the first Voucher_Type column found.
                            if ("Voucher_Type".Equals(this.creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[k].DisplayText))
                            {
                                this.creditNoteChildVoucherTypeColumnIndex = k + 1;
                                break;
                            }
                        }

                        // Fill the same child voucher type for all column rows
                        for (int i = this.actualDataStartRow; i < (totalRowCount + 1); i++)
                        {
                            // Stop at the first empty row.
                            if (this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[i, 1, i, columnCount].IsBlank)
                            {
                                break;
                            }

                            if ((this.creditNoteChildVoucherTypeColumnIndex != -1) && string.IsNullOrWhiteSpace(this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[i, this.creditNoteChildVoucherTypeColumnIndex].Value))
                            {
                                this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[i, this.creditNoteChildVoucherTypeColumnIndex].Value = childVoucherType.ToString();
                                (this.creditNotesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(i, this.creditNoteChildVoucherTypeColumnIndex);
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                // The error is logged here and rethrown, so the calling handler decides what the
                // user sees.
                this._logger.Error("Exception while setting default voucher type. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Copies a stock item's base unit into the Inventory_UOM cell of every data row that names
        /// an inventory item but leaves the unit blank. Rows are scanned from actualDataStartRow
        /// until the first fully blank row.
        /// </summary>
        private void SetInventoryUnitIfMissing()
        {
            try
            {
                // An empty used range has no header row to read, so the method returns before
                // indexing Rows[1].
                if (this.creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count() == 0)
                {
                    return;
                }

                int columnCount = this.creditNotesWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                int inventoryNameColumnIndex = -1;

                int inventoryUnitColumnIndex = -1;

                // Set inventory name and unit column indexes.
                for (int k = 0; k < columnCount; k++)
                {
                    // This loop has no break, so if a header appears twice, the later column wins
                    // for both Inventory_Name and Inventory_UOM.
                    if ("Inventory_Name".Equals(this.creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[k].DisplayText))
                    {
                        inventoryNameColumnIndex = k + 1;
                    }
                    else if ("Inventory_UOM".Equals(this.creditNotesWithInventorySpreadSheet.ActiveSheet.Rows[1].Columns[k].DisplayText))
                    {
                        inventoryUnitColumnIndex = k + 1;
                    }
                }

                // Both columns must exist. A sheet missing either header is left unchanged.
                if ((inventoryNameColumnIndex != -1) && (inventoryUnitColumnIndex != -1))
                {
                    int totalRowCount = (this.creditNotesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).RowCount;

                    for (int i = this.actualDataStartRow; i < (totalRowCount + 1); i++)
                    {
                        // User has already encountered empty row. So stop processing.
                        if (this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[i, 1, i, columnCount].IsBlank)
                        {
                            break;
                        }

                        // DisplayText is read, so the comparison uses the text shown in the cell
                        // rather than its raw value.
                        string inventoryName = this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[i, inventoryNameColumnIndex].DisplayText;

                        string inventoryUnit = this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[i, inventoryUnitColumnIndex].DisplayText;

                        // Inventory name exist but unit is missing. Assign unit from selected inventory.
                        if (!string.IsNullOrWhiteSpace(inventoryName) && string.IsNullOrWhiteSpace(inventoryUnit))
                        {
                            // The first stock item whose Name equals the trimmed sheet name wins.
                            // The comparison is case-sensitive, and the stock item's own name is
                            // not trimmed.
                            foreach (StockItem stockItem in this.stockItems)
                            {
                                if ((stockItem is not null) && inventoryName.Trim().Equals(stockItem.Name))
                                {
                                    // The unit is trimmed before writing. When no stock item
                                    // matches, the unit cell stays blank and is left for
                                    // validation to report.
                                    this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[i, inventoryUnitColumnIndex].Value = stockItem.BaseUnits.Trim();
                                    (this.creditNotesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(i, inventoryUnitColumnIndex);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                this._logger.Error("Exception while setting inventory unit is missing. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }                 
        }

        /// <summary>
        /// Delegates the company comparison to uiHelper using the form's EntityMetadata. Any
        /// exception is logged and rethrown, so the click handlers' general catch shows it to the
        /// user.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return this.uiHelper.IsTallyAndPririRaCompanyMatch(this.EntityMetadata);
            }
            catch(Exception ex)
            {
                this._logger.Error("Exception while matching Tally and PririRa Company. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        
        /// <summary>
        /// Runs the checks without uploading. If the companies do not match, it stops with a
        /// message. Otherwise it fills default voucher types and missing units first, so that
        /// validation sees those filled values, and then validates with a success pop-up.
        /// </summary>
        private void btnVerify_Click(object sender, EventArgs e)
        {
            try
            {
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    this.ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", showDetailException: true);
                    return;
                }

                SetDefaultVoucherType();
                SetInventoryUnitIfMissing();
                PopulateResultDataTableAndValidateData(showSuccessPopUp: true);
            }
            catch(DuplicateColumnException exception)
            {
                // This catch comes before the general one so the user is told which header is
                // duplicated instead of seeing a generic exception text.
                this._logger.Error("Duplicate column exist in input data table. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                this.ShowErrorMessage("Sales With Inventory sheet has duplicate header: " + exception.ColumnName, showDetailException: true);
            }
            catch (Exception ex)
            {
                // Any other failure is both logged and shown with full exception detail.
                var errorMessage = "Exception while verifying the input sheet. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Keeps the GSTIN and Place of Supply cells in step with the customer name in the same
        /// row. It acts only when the changed column is the customer name column. Both cells are
        /// rewritten on every such change, so stale values from a previous customer never remain.
        /// </summary>
        private void PopulateGstInAndPlaceOfSupplyFromCustomerName(int rowIndex, int colIndex, string newValue)
        {
            try
            {
                if (this.customerNameColumnIndex.Equals(colIndex))
                {
                    // A known customer must have a non-null ledger in CustomerNameToGSTINMap. A
                    // blank name, or a name missing from the map, takes the else branch and clears
                    // both cells.
                    if (!string.IsNullOrWhiteSpace(newValue) && this.CustomerNameToGSTINMap.ContainsKey(newValue) && (this.CustomerNameToGSTINMap[newValue] is not null))
                    {
                        var customerGstIn = string.Empty;
                        var customerState = string.Empty;

                        BusinessEntity.Ledger ledger = this.CustomerNameToGSTINMap[newValue];

                        customerGstIn = ledger.PartyGSTIN;
                        customerState = ledger.State;

                        // A ledger without a GSTIN clears the cell rather than keeping the
                        // previous customer's number. The state below follows the same rule.
                        if (!string.IsNullOrWhiteSpace(customerGstIn))
                        {
                            this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.customerGstInColumnIndex].Value = customerGstIn;
                            (this.creditNotesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, this.customerGstInColumnIndex);
                        }
                        else
                        {
                            this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.customerGstInColumnIndex].Value = string.Empty;
                            (this.creditNotesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, this.customerGstInColumnIndex);
                        }

                        if (!string.IsNullOrWhiteSpace(customerState))
                        {
                            this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.placeOfSupplyColumnIndex].Value = customerState;
                            (this.creditNotesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, this.placeOfSupplyColumnIndex);
                        }
                        else
                        {
                            this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.placeOfSupplyColumnIndex].Value = string.Empty;
                            (this.creditNotesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, this.placeOfSupplyColumnIndex);
                        }
                    }
                    else
                    {
                        // For an unknown or blank customer name, both dependent cells are emptied
                        // and repainted.
                        this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.customerGstInColumnIndex].Value = string.Empty;
                        (this.creditNotesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, this.customerGstInColumnIndex);

                        this.creditNotesWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, this.placeOfSupplyColumnIndex].Value = string.Empty;
                        (this.creditNotesWithInventorySpreadSheet.ActiveGrid as SfCellGrid).InvalidateCell(rowIndex, this.placeOfSupplyColumnIndex);
                    }
                }

            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while populating gstIn and place of supply from customer name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Saves the current sheet as the company's template file, creating the folder first so
        /// SaveAs has a target directory. ClearTemplateFile runs only after a successful save.
        /// Failures are logged and not rethrown, so the upload continues even if the template could
        /// not be saved.
        /// </summary>
        private void SaveTemplateFile()
        {
            try {
                fileUtility.CreateFolder(this.CompanyTemplateFolderPath);

                this.creditNotesWithInventorySpreadSheet.SaveAs(this.CompanyTemplateFilePath);

                this.ClearTemplateFile();
            }
            catch(Exception ex)
            {
                this._logger.Error("Exception while saving template file. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
            }
        }
        
        /// <summary>
        /// Returns the first ledger under the "SalesPartyNameLedgers" key whose name matches the
        /// given name, ignoring case through ToLower on both sides. Returns null when nothing
        /// matches. A missing key or a null name throws, and the exception is logged and rethrown.
        /// </summary>
        private Ledger GetSalesLedgerByName(string name)
        {
            try
            {
                return this.ledgersMap["SalesPartyNameLedgers"].FirstOrDefault(s => name.ToLower().Equals(s.Name.ToLower()));
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while getting purchase ledger for name. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(errorMessage);
                throw;
            }
        }

        /// <summary>
        /// Builds one credit-note request for the rows of a single invoice. Header placeholders are
        /// filled from the first row and the customer ledger. It then adds one ledger entry per
        /// non-zero expense, tax or round-off column total, and one inventory entry per row.
        /// Placeholders are replaced with string.Replace, which changes every occurrence of a
        /// token.
        /// </summary>
        private string GetCreditNotesWithInventoryRequest(List<DataRow> rows)
        {
            try
            {
                var assembly = System.Reflection.Assembly.GetExecutingAssembly();

                string SalesWithInventoryRequest;
                // The four templates are embedded resources: the main voucher, a ledger entry, an
                // inventory entry and a bill allocation. A missing resource name gives a null
                // stream, and the StreamReader constructor then throws.
                using (var reader = new System.IO.StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.CNWithInventory.xml")))
                {
                    SalesWithInventoryRequest = reader.ReadToEnd();
                }

                // Transaction
                string contraTransactionData;
                using (var transactionReader = new System.IO.StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicCNWithInventory.xml")))
                {
                    contraTransactionData = transactionReader.ReadToEnd();
                }

                // Inventory
                string contraInventoryData;
                using (var inventoryReader = new System.IO.StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicCNWithInventory_InvList.xml")))
                {
                    contraInventoryData = inventoryReader.ReadToEnd();
                }

                // BillAllocation
                string contraBillData;
                using (var billReader = new System.IO.StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicCNBillAllocation.xml")))
                {
                    contraBillData = billReader.ReadToEnd();
                }

                // calculate sales amount
                decimal salesAmount = 0;
                // The credit amount is the sum of Total over all rows. For example, rows with
                // totals 100 and 50 give 150 for @CustomerCreditAmount.
                foreach (DataRow row in rows)
                {
                    salesAmount += Convert.ToDecimal(row["Total"]);
                }

                // Header-level values come only from the first row. The rows were grouped by
                // invoice number, so they are expected to share these fields.
                DataRow dr = rows[0];
                var companyName = dr["CompanyName"].ToString();

                // add bill data for invoice
                if (!string.IsNullOrWhiteSpace(dr["Reference_Number"].ToString()))
                {
                    // The bill allocation block is added only when a Reference_Number is present.
                    // It goes right after the last bank allocation list and before the
                    // replacements below, so the same Replace calls reach any tokens in it.
                    int pos = SalesWithInventoryRequest.LastIndexOf("</BANKALLOCATIONS.LIST>") + "</BANKALLOCATIONS.LIST>".Length;
                    SalesWithInventoryRequest = SalesWithInventoryRequest.Insert(pos, contraBillData);
                }

                SalesWithInventoryRequest = SalesWithInventoryRequest.Replace("@CompanyName", this.stringUtility.HandleSpecialCharacterForRequest(companyName));
                // Dates are written as an eight-digit year, month and day string. Both
                // @InvoiceDate and @OriginalInvoiceDate come from Original_Invoice_Date.
                SalesWithInventoryRequest = SalesWithInventoryRequest.Replace("@InvoiceDate", Convert.ToDateTime(dr["Original_Invoice_Date"]).ToString("yyyyMMdd"));
                SalesWithInventoryRequest = SalesWithInventoryRequest.Replace("@OriginalInvoiceDate", Convert.ToDateTime(dr["Original_Invoice_Date"]).ToString("yyyyMMdd"));
                SalesWithInventoryRequest = SalesWithInventoryRequest.Replace("@InvoiceNumber", this.stringUtility.HandleSpecialCharacterForRequest(dr["Original_Invoice_Number"].ToString()));
                SalesWithInventoryRequest = SalesWithInventoryRequest.Replace("@OriginalOrderNumber", this.stringUtility.HandleSpecialCharacterForRequest(dr["Order_Number"].ToString()));
                SalesWithInventoryRequest = SalesWithInventoryRequest.Replace("@ReferenceNumber", this.stringUtility.HandleSpecialCharacterForRequest(dr["Reference_Number"].ToString()));
                SalesWithInventoryRequest = SalesWithInventoryRequest.Replace("@CustomerName", this.stringUtility.HandleSpecialCharacterForRequest(dr["Customer_Name"].ToString()));
                // Numeric text is inserted without HandleSpecialCharacterForRequest. Text fields
                // go through it.
                SalesWithInventoryRequest = SalesWithInventoryRequest.Replace("@CustomerCreditAmount", salesAmount.ToString());
                SalesWithInventoryRequest = SalesWithInventoryRequest.Replace("@Narration", this.stringUtility.HandleSpecialCharacterForRequest(dr["Narration"].ToString()));
                SalesWithInventoryRequest = SalesWithInventoryRequest.Replace("@NatureofReturn", this.stringUtility.HandleSpecialCharacterForRequest(dr["Nature_of_Return"].ToString()));
                SalesWithInventoryRequest = SalesWithInventoryRequest.Replace("@VoucherType", this.stringUtility.HandleSpecialCharacterForRequest(dr["Voucher_Type"].ToString()));
                SalesWithInventoryRequest = SalesWithInventoryRequest.Replace("@CN_Date", Convert.ToDateTime(dr["CN_Date"]).ToString("yyyyMMdd"));
                SalesWithInventoryRequest = SalesWithInventoryRequest.Replace("@CN_Number", this.stringUtility.HandleSpecialCharacterForRequest(dr["CN_Number"].ToString()));

                // customer ledger info
                string customerName = dr["Customer_Name"].ToString();
                // An unknown customer name aborts the whole invoice. Upload's catch then marks
                // each row of that invoice as failed.
                var customerLedger = GetSalesLedgerByName(customerName);
                if (customerLedger is null)
                {
                    throw new Exception("Invalid Customer Name.");
                }

                // Builds a comma-separated address from the ledger's five address lines. Each line
                // is escaped on its own, so the joined string is not escaped again when inserted.
                var customerAddress = new StringBuilder();
                customerAddress.Append(customerLedger.Address1 != null ? this.stringUtility.HandleSpecialCharacterForRequest(customerLedger.Address1) : string.Empty);
                customerAddress.Append(customerLedger.Address2 != null ? "," + this.stringUtility.HandleSpecialCharacterForRequest(customerLedger.Address2) : string.Empty);
                customerAddress.Append(customerLedger.Address3 != null ? "," + this.stringUtility.HandleSpecialCharacterForRequest(customerLedger.Address3) : string.Empty);
                customerAddress.Append(customerLedger.Address4 != null ? "," + this.stringUtility.HandleSpecialCharacterForRequest(customerLedger.Address4) : string.Empty);
                customerAddress.Append(customerLedger.Address5 != null ? "," + this.stringUtility.HandleSpecialCharacterForRequest(customerLedger.Address5) : string.Empty);
                // Null lines are skipped, but empty ones still add a comma. For example, "A", null
                // and "" give "A,", and TrimEnd turns that into "A".
                string customerAddressStr = customerAddress.ToString().TrimEnd(new char[] { ',' });
                string customerAddress1 = string.Empty;
                string customerAddress2 = string.Empty;
                string customerAddress3 = string.Empty;
                string customerState = customerLedger.State;
                string customerGSTIN = customerLedger.PartyGSTIN;
                string placeOfSupply = dr["Place_of_Supply"].ToString();

                // A blank Place_of_Supply on the sheet falls back to the customer ledger's state.
                if (string.IsNullOrWhiteSpace(placeOfSupply))
                {
                    placeOfSupply = customerState;
                }

                var customerGstIn = dr["Customer_GSTIN"].ToString();

                // A GSTIN entered on the sheet takes precedence over the one in the customer
                // ledger.
                if(!string.IsNullOrWhiteSpace(customerGstIn))
                {
                    customerGSTIN = customerGstIn;
                }


                // Buyer master data
                var buyerName = this.stringUtility.HandleSpecialCharacterForRequest(dr["Buyer_Name"].ToString());
                var buyerAddress1 = this.stringUtility.HandleSpecialCharacterForRequest(dr["Buyer_Address1"].ToString());
                var buyerAddress2 = this.stringUtility.HandleSpecialCharacterForRequest(dr["Buyer_Address2"].ToString());

                // The numbered address tokens are replaced before @CustomerAddress. Otherwise that
                // shorter token would also match the start of "@CustomerAddress1" and break it.
                SalesWithInventoryRequest = SalesWithInventoryRequest.Replace("@CustomerAddress1", this.stringUtility.HandleSpecialCharacterForRequest(customerAddress1));
                SalesWithInventoryRequest = SalesWithInventoryRequest.Replace("@CustomerAddress2", this.stringUtility.HandleSpecialCharacterForRequest(customerAddress2));
                SalesWithInventoryRequest = SalesWithInventoryRequest.Replace("@CustomerAddress3", this.stringUtility.HandleSpecialCharacterForRequest(customerAddress3));
                SalesWithInventoryRequest = SalesWithInventoryRequest.Replace("@CustomerAddress", customerAddressStr);
                SalesWithInventoryRequest = SalesWithInventoryRequest.Replace("@CustomerState", this.stringUtility.HandleSpecialCharacterForRequest(customerState));
                SalesWithInventoryRequest = SalesWithInventoryRequest.Replace("@CustomerGSTIN", this.stringUtility.HandleSpecialCharacterForRequest(customerGSTIN));
                SalesWithInventoryRequest = SalesWithInventoryRequest.Replace("@PlaceOfSupply", this.stringUtility.HandleSpecialCharacterForRequest(placeOfSupply));
                SalesWithInventoryRequest = SalesWithInventoryRequest.Replace("@BuyerName", buyerName);
                CompanyMaster companyMaster = this.GetCompanyMaster(companyName);
                // The same ordering applies here: @BuyerAddress1 to @BuyerAddress4 are replaced
                // first, and @BuyerAddress, filled from the company master address, comes last.
                SalesWithInventoryRequest = SalesWithInventoryRequest.Replace("@BuyerAddress1", buyerAddress1);
                SalesWithInventoryRequest = SalesWithInventoryRequest.Replace("@BuyerAddress2", buyerAddress2);
                SalesWithInventoryRequest = SalesWithInventoryRequest.Replace("@BuyerAddress3", string.Empty);
                SalesWithInventoryRequest = SalesWithInventoryRequest.Replace("@BuyerAddress4", string.Empty);
                SalesWithInventoryRequest = SalesWithInventoryRequest.Replace("@BuyerAddress", this.stringUtility.HandleSpecialCharacterForRequest(companyMaster.Address));

                // A state name containing "Not Applicable" is treated as no state. The emptied
                // value is used for both @BuyerState and @CompanyState.
                if (!string.IsNullOrWhiteSpace(companyMaster.StateName) && companyMaster.StateName.Contains("Not Applicable"))
                {
                    companyMaster.StateName = string.Empty;
                }

                SalesWithInventoryRequest = SalesWithInventoryRequest.Replace("@BuyerState", this.stringUtility.HandleSpecialCharacterForRequest(companyMaster.StateName));
                SalesWithInventoryRequest = SalesWithInventoryRequest.Replace("@CustomerEmail", this.stringUtility.HandleSpecialCharacterForRequest(customerLedger.EmailAddress));
                SalesWithInventoryRequest = SalesWithInventoryRequest.Replace("@CompanyGSTIN", this.stringUtility.HandleSpecialCharacterForRequest(companyMaster.GSTRegistrationNumber));
                SalesWithInventoryRequest = SalesWithInventoryRequest.Replace("@CompanyState", this.stringUtility.HandleSpecialCharacterForRequest(companyMaster.StateName));

                var headerList = new List<string>();

                // Expense, tax and round-off columns are taken by position, as the columns
                // immediately after Inventory_Amount. For example, with Inventory_Amount at
                // ordinal 20 and counts 2, 3 and 1, ordinals 21 to 26 are used.
                int inventoryTotalAmountColIndex = dr.Table.Columns["Inventory_Amount"].Ordinal;
                Dictionary<string, List<string>> inputLedgers = this.PreProcessorLoader.GetInputLedgers();
                var expenseCount = inputLedgers["ExpenseLedger"].Count();
                var taxCount = inputLedgers["TaxLedger"].Count();
                var roundOffCount = inputLedgers["RoundOffLedger"].Count();

                for (int i = inventoryTotalAmountColIndex + 1; i <= inventoryTotalAmountColIndex + expenseCount + taxCount + roundOffCount; i++)
                {
                    headerList.Add(dr.Table.Columns[i].ColumnName);
                }

                DataTable result = new DataTable();

                foreach (string s in headerList)
                {
                    result.Columns.Add(s, typeof(string));
                }

                // A one-row table with string columns holds the running total for each of those
                // ledger headers.
                result.Rows.Add(result.NewRow());

                DataRow resultRow = result.Rows[0];

                // Each header is totalled over all rows as a negative amount, and blank cells are
                // skipped. For example, values 10 and 5 give -10 and then -15.
                foreach (string header in headerList)
                {
                    foreach (DataRow row in rows)
                    {
                        if (!string.IsNullOrWhiteSpace(row[header].ToString()))
                        {
                            if (!string.IsNullOrWhiteSpace(resultRow[header].ToString()))
                            {
                                resultRow[header] = Convert.ToDecimal(resultRow[header].ToString()) - Convert.ToDecimal(row[header].ToString());
                            }
                            else
                            {
                                resultRow[header] = Decimal.MinusOne * Convert.ToDecimal(row[header].ToString());
                            }
                        }
                    }
                }

                // Headers left blank, or totalling exactly zero, add no ledger entry.
                foreach (string header in headerList)
                {
                    if (!string.IsNullOrWhiteSpace(resultRow[header].ToString()))
                    {
                        if (Decimal.TryParse(resultRow[header].ToString(), out decimal value))
                        {
                            if (Decimal.Zero.Equals(value))
                            {
                                continue;
                            }
                        }

                        // Add Ledger Entries
                        var ledgerPos = SalesWithInventoryRequest.LastIndexOf("</LEDGERENTRIES.LIST>") + "</LEDGERENTRIES.LIST>".Length;
                        // Each entry is inserted after the current last ledger entry list, so
                        // entries stay in header order. The placeholders are replaced right away,
                        // which is why the previously inserted copy no longer holds tokens this
                        // Replace could change.
                        SalesWithInventoryRequest = SalesWithInventoryRequest.Insert(ledgerPos, contraTransactionData);
                        SalesWithInventoryRequest = SalesWithInventoryRequest.Replace("@SalesLedgerName", this.stringUtility.HandleSpecialCharacterForRequest(header));
                        var amount = Convert.ToDecimal(resultRow[header]);
                        SalesWithInventoryRequest = SalesWithInventoryRequest.Replace("@SaleAmount", amount.ToString());
                    }
                }

                // Add Inventory Entries.
                String inventoryString = string.Empty;

                // One inventory block is built per row from a fresh copy of the template. The
                // blocks are joined into a single string.
                foreach (DataRow row in rows)
                {
                    string currentInventoryXmlRequest = contraInventoryData;
                    string inventoryName = row["Inventory_Name"].ToString();
                    string inventoryQty = row["Inventory_Qty"].ToString();
                    string inventoryRate = row["Inventory_Rate"].ToString();
                    string inventoryUOM = row["Inventory_UOM"].ToString();
                    Decimal inventoryActualAmount = Convert.ToDecimal(row["Inventory_Amount"].ToString());
                    string salesLedgerName = row["Sales_Ledger_Name"].ToString();
                    // A blank Discount stays 0. Otherwise it is parsed and, like the amount,
                    // negated before insertion.
                    decimal discountAmount = default;

                    if (!string.IsNullOrWhiteSpace(row["Discount"].ToString()))
                    {
                        discountAmount = Convert.ToDecimal(row["Discount"].ToString());
                    }

                    currentInventoryXmlRequest = currentInventoryXmlRequest.Replace("@InventoryName", this.stringUtility.HandleSpecialCharacterForRequest(inventoryName));
                    currentInventoryXmlRequest = currentInventoryXmlRequest.Replace("@InventoryRate", inventoryRate);
                    currentInventoryXmlRequest = currentInventoryXmlRequest.Replace("@InventoryUOM", this.stringUtility.HandleSpecialCharacterForRequest(inventoryUOM));
                    // For example, an Inventory_Amount of 250 is written as -250. Rate and
                    // quantity are inserted exactly as they appear in the row.
                    currentInventoryXmlRequest = currentInventoryXmlRequest.Replace("@InventoryAmount", (Decimal.MinusOne * inventoryActualAmount).ToString());
                    currentInventoryXmlRequest = currentInventoryXmlRequest.Replace("@InventoryQty", inventoryQty);
                    currentInventoryXmlRequest = currentInventoryXmlRequest.Replace("@SaleLedgerName", this.stringUtility.HandleSpecialCharacterForRequest(salesLedgerName));
                    currentInventoryXmlRequest = currentInventoryXmlRequest.Replace("@Discount", (Decimal.MinusOne*discountAmount).ToString());
                    inventoryString += currentInventoryXmlRequest;
                }

                // The inventory blocks go after the last ledger entry list, which by now includes
                // the entries added above. So inventory always follows the ledger entries.
                var invpos = SalesWithInventoryRequest.LastIndexOf("</LEDGERENTRIES.LIST>") + "</LEDGERENTRIES.LIST>".Length;
                SalesWithInventoryRequest = SalesWithInventoryRequest.Insert(invpos, inventoryString);

                return SalesWithInventoryRequest;
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while getting contra data. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(errorMessage);
                throw;
            }
        }

        /// <summary>
        /// Upload the given collection of data to Tally.
        /// </summary>
        /// <param name="rows"></param>
        private void Upload(List<DataRow> rows)
        {

            // Any failure is confined to this invoice's rows. The catch marks each of them Failed
            // and does not rethrow, so the caller moves on to the next invoice.
            try
            {
                if (rows is null || rows.Count == 0)
                {
                    throw new Exception("rows are null or there are no row in collection.");
                }

                // The transaction type is read from the first row only, and only the exact text
                // "CREDIT NOTES WITH INVENTORY" is accepted.
                var transactionType = rows[0]["TransactionType"].ToString();

                if (string.IsNullOrWhiteSpace(transactionType))
                {
                    throw new Exception("Invalid Transaction Type. It is null, empty or whitespace.");
                }

                var request = string.Empty;

                if (transactionType == "CREDIT NOTES WITH INVENTORY")
                {
                    request = GetCreditNotesWithInventoryRequest(rows);
                }
                else
                {
                    throw new Exception("Invalid Transaction Type.");
                }

                // A blank request is not sent. uiHelper receives the rows together with the
                // request.
                if (!string.IsNullOrWhiteSpace(request))
                {
                    this.uiHelper.SendRequest(rows, request);
                }
            }
            catch (Exception exception)
            {
                var errorMessage = "Exception while uploading the data into tally. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception);

                // Each row of the group gets the same error text and a Failed status. These
                // statuses are later counted and exported.
                foreach (var row in rows)
                {
                    row["StatusComments"] = errorMessage;
                    row["Status"] = "Failed";
                }

                this._logger.Error(errorMessage);
            }
        }

        /// <summary>
        /// Runs the full upload after a company check. It validates into ResultDataTable, stops if
        /// nothing is valid or there are no rows, and saves the template. It then groups rows by
        /// Original_Invoice_Number, uploads each group whose rows all stayed NotStarted, and marks
        /// the rest Failed. Finally it counts results, exports them to CSV and offers to open the
        /// file.
        /// </summary>
        private void btnUpload_Click(object sender, EventArgs e)
        {
            try
            {
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    this.ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", showDetailException: true);
                    return;
                }

                // Validate the input spreadsheet data.
                var isValidData = this.PopulateResultDataTableAndValidateData(showSuccessPopUp: false);

                // Validation runs without the success pop-up. When it reports invalid data, the
                // handler simply returns.
                if (!isValidData)
                {
                    return;
                }

                // A sheet that passes validation but yields no result rows is reported instead of
                // producing an empty export.
                if (this.ResultDataTable.Rows.Count == 0)
                {
                    this.ShowErrorMessage("No data found to upload. Kindly enter valid data.", showDetailException: true);
                    return;
                }

                // The progress bar maximum is the total row count. Each processed group below adds
                // its own row count.
                this.ShowProgressBar("Upload", this.ResultDataTable.Rows.Count);

                // The sheet is saved as the company template before any rows are sent.
                this.SaveTemplateFile();

                string outputFilename = Path.Combine(this.AppDataFolder, "Output");
                // The CSV name is day, month, year, an underscore, then hours, minutes and
                // seconds. Uploads in different seconds therefore write separate files in the
                // Output folder.
                string csvFileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";

                outputFilename = Path.Combine(outputFilename, csvFileName);

                // OrderNumber vs List Of Data Rows Related To Order Number
                Dictionary<string, List<DataRow>>  dataRowsListPerOrderNumber = new Dictionary<string, List<DataRow>>();

                // Holds invoice numbers that have at least one row whose status is no longer
                // NotStarted after validation. All other rows of those invoices are failed as a
                // group.
                List<string> invalidOrderNumbers = new List<string>();

                // rowCounter starting with 1 as first row is header
                var rowCounter = 1;

                foreach (DataRow row in this.ResultDataTable.Rows)
                {
                    this._logger.Info("*****************START PROCESSING ROW #" + rowCounter + "***********************");

                    // Validate Data using PreProcessorValidator 
                    this.Validator.Validate(row, this.EntityMetadata);

                    // A row with any status other than NotStarted is not grouped, and it keeps the
                    // status and comment the validator gave it.
                    if (!"NotStarted".Equals(row["Status"].ToString()))
                    {
                        this._logger.Info("*****************ROW #" + rowCounter + " IS ALREADY PROCEED. SKIPPING THE PROCESSING.***********************");

                        // Recording the invoice number here is what later fails the rest of that
                        // invoice's rows.
                        invalidOrderNumbers.Add(row["Original_Invoice_Number"].ToString());
                        continue;
                    }

                    // Process Data using PreProcessorUploader interface implementation. 
                    if (this.PreProcessorUploader is not null)
                    {
                        this._logger.Info("Start Preprocessing the row.");
                        // The optional preprocessor runs on each accepted row before grouping. An
                        // exception here ends the whole upload in the general catch.
                        this.PreProcessorUploader.Process(row);
                        this._logger.Info("Successfull preprocessed the row.");
                    }

                    // For example, three rows with invoice number "INV1" form one group and become
                    // one request.
                    var orderNumber = row["Original_Invoice_Number"].ToString();

                    if (!dataRowsListPerOrderNumber.ContainsKey(orderNumber))
                    {
                        dataRowsListPerOrderNumber[orderNumber] = new List<DataRow>();
                    }

                    // Add the data row metadata to collection.
                    dataRowsListPerOrderNumber[orderNumber].Add(row);

                    rowCounter++;
                }

                // Split the collection invoice wise.
                foreach (var orderNumber in dataRowsListPerOrderNumber.Keys)
                {
                    // A clean invoice is uploaded as one group, and progress advances by its row
                    // count.
                    if (!invalidOrderNumbers.Contains(orderNumber.ToString()))
                    {
                        List<DataRow> rows = dataRowsListPerOrderNumber[orderNumber];
                        this.Upload(rows);
                        this.IncrementProgressBarValue(rows.Count);
                    }
                    else
                    {
                        // For example, if invoice A has rows r1 (accepted) and r2 (rejected by
                        // validation), then r1 is here and is marked Failed with the shared
                        // message, while r2 keeps the validator's own status.
                        var invalidRowList = dataRowsListPerOrderNumber[orderNumber];

                        if (invalidRowList != null)
                        {
                            foreach (var row in invalidRowList)
                            {
                                row["StatusComments"] = "There is another invoice in inputs has validation issues.";
                                row["Status"] = "Failed";
                            }
                        }

                        this.IncrementProgressBarValue(invalidRowList.Count);
                    }
                }

                int successCount = 0;
                int failedCount = 0;

                // The counts come from the Status values set during validation, upload and
                // grouping.
                this.PopulateUploadStatusDetails(out successCount, out failedCount);

                this.ResetProgressBar();

                // Every row of ResultDataTable is exported, including failed ones with their
                // StatusComments.
                this.uiHelper.Export(outputFilename, this.ResultDataTable);

                if (MessageBox.Show("Upload Completed!.\nResult CSV is also generated at " + outputFilename + ". Do you want to Open it?", "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                {
                    // A process is started for the CSV path only when the user answers Yes.
                    Process.Start(outputFilename);
                }
            }
            catch (DuplicateColumnException exception)
            {
                this._logger.Error("Duplicate column exist in input data table. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(exception));
                this.ShowErrorMessage("Sales With Inventory sheet has duplicate header: " + exception.ColumnName, showDetailException: true);
            }
            catch (Exception ex)
            {
                var errorMessage = "Exception while uploading the file. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(errorMessage);
                this.ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Resets the sheet. It reloads the stock items and child voucher types, rebuilds every
        /// dropdown list, and then opens the blank CSV template into the spreadsheet. Any failure
        /// is logged and shown to the user.
        /// </summary>
        private void toggleResetButton_ToggleStateChanged(object sender, ToggleStateChangedEventArgs e)
        {
            try
            {
                // stockItems and the child voucher type list are reloaded first. These are the
                // collections read by SetInventoryUnitIfMissing and SetDefaultVoucherType.
                this.PopulateStockItems();

                this.PopulateCreditNotesChildVoucherTypes();

                this.SetCustomerNameDropdownValues();

                this.SetSalesLedgerNameDropdownValues();

                this.SetInventoryNameDropdownValues();

                this.SetInventoryUnitDropdownValues();

                this.SetSalesChildVoucherNameDropdownValues();

                this.SetTaxDropdownValues();

                this.SetExpenseDropdownValues();

                this.SetRoundingOffDropdownValues();

                // Open the empty CSV template file.
                this.creditNotesWithInventorySpreadSheet.Open(this.CsvTemplateFilePath);
            }
            catch(Exception ex)
            {
                var errorMessage = "Exception while resetting the sales spread sheet. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }
    }
}
