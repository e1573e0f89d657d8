/*
 * Handles the debit-note sheet's toolbar actions and builds and sends one upload request per data
 * row. Most actions find their columns by matching header text in sheet row 1, keep the 1-based
 * positions in shared index fields, then read and write cells from actualDataStartRow down. Upload
 * checks the row's transaction type, has GetDebitNoteRequest fill an embedded XML template from
 * the DataRow, ledger masters and company master, and passes the result to uiHelper.SendRequest.
 * Failures are stored in the row's Status and StatusComments columns. PopulateUploadStatusDetails
 * copies those into the sheet, where HasAnyFailedRecords and ReloadFailedEntries later read them,
 * so statuses must be written back before failed entries can be reloaded.
 */
using BusinessEntity;
using BusinessLayer;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using log4net;
using PreProcessorLoader.Interface;
using Syncfusion.Windows.Forms.Tools;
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
    public partial class DebitNotesForm : Form
    {
        #region Event Handlers

        private void cbRunTimeChecks_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                // Only stores the checkbox state in doRunTimeChecks; code that reads the flag does
                // the checking.
                doRunTimeChecks = cbRunTimeChecks.Checked;
            }
            catch (Exception ec)
            {
                string error = "Exception while handling runtime checks checkbox event. Exception: " + ExceptionUtility.GetExceptionDetail(ec);
                _logger.Error(error);
                ShowErrorMessage(error, false);
            }
        }
        private void toggleResetButton_ToggleStateChanged(object sender, ToggleStateChangedEventArgs e)
        {

        }
        private void splitGenericActoions_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                // The clicked item's text both picks the action and becomes the button caption, so
                // the button shows the last action run.
                string selected = e.ClickedItem.Text;
                splitGenericActoions.Text = selected;

                // Matching is on exact display text, so renaming a menu item without changing its
                // case label makes the click do nothing. The helpers log and rethrow, so their
                // errors surface through the catch below.
                switch (selected)
                {
                    case "Load Failed Entries":
                        ReloadFailedEntries();
                        break;
                    case "Refresh Ledgers":
                        // Clearing first makes the refresh rebuild the ledger lists rather than
                        // add to what is already loaded.
                        ClearRequiredLedgers();
                        PopulateRequiredLedgers();
                        ShowSuccessMessage("Ledgers are refreshed successfully.");
                        break;
                    case "Set Supplier Detail From GSTIN":
                        PopulateSupplierDetailFromGSTIN();
                        break;
                    case "Set Supplier Name From Alias Name":
                        SetSupplierNameFromAliasName();
                        break;
                    case "Set Place Of Supply From GSTIN":
                        PopulatePlaceOfSupplyFromGSTIN();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ec)
            {
                string error = "Exception while handling drop down item clicked event of the split generic actions button. Exception: " + ExceptionUtility.GetExceptionDetail(ec);
                _logger.Error(error);
                ShowErrorMessage(error, false);
            }
        }
        private void splitRoundOffButton_DropDowItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                string selected = e.ClickedItem.Text;
                // The caption doubles as the selected round-off mode: GetCurrentRoundOffValue
                // reads it back and passes it to GetRoundOffAndTotalValues below.
                splitRoundOffButton.Text = selected;

                // Header names sit in sheet row 1. Columns[i] is 0-based while Range is 1-based,
                // hence the i + 1 conversions below.
                int usedColumns = debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                for (int i = 0; i < usedColumns; i++)
                {
                    // The round-off column is taken to be the one directly left of Total. With
                    // Total at 0-based position 10, totalColumnIndex becomes 11 and
                    // roundOffColumnIndex becomes 10, both 1-based.
                    if ("Total".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        totalColumnIndex = i + 1;
                        roundOffColumnIndex = i;
                    }
                    if ("Narration".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        narrationColumnIndex = i + 1;
                    }
                }

                // These checks treat -1 as "header not found". This method only assigns the fields
                // when a header matches, so values from an earlier scan are kept when a header is
                // missing now.
                if (totalColumnIndex == -1)
                {
                    string error = "Total column does not exists.";
                    ShowErrorMessage(error, true);
                    return;
                }

                if (roundOffColumnIndex == -1)
                {
                    string error = "RoundOff column does not exists.";
                    ShowErrorMessage(error, true);
                    return;
                }

                if (narrationColumnIndex == -1)
                {
                    string error = "Narration column does not exists.";
                    ShowErrorMessage(error, true);
                    return;
                }

                int usedRows = debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                decimal grandTotal = decimal.Zero;


                // The upper bound is inclusive because rows are 1-based. Processing stops at the
                // first row whose used columns are all blank, so data after a gap is not
                // recalculated.
                for (int rowNumber = actualDataStartRow; rowNumber < usedRows + 1; rowNumber++)
                {
                    if (debitNotesSpreadSheet.ActiveSheet.Range[rowNumber, 1, rowNumber, usedColumns].IsBlank)
                    {
                        break;
                    }

                    decimal sum = decimal.Zero;
                    // Sums the amount columns strictly between Narration and RoundOff. Example:
                    // Narration at 1-based column 5 and RoundOff at 10 sums columns 6 to 9.
                    // RoundingCellValue may rewrite those cells to two decimals as it reads them.
                    for (int columnNumber = narrationColumnIndex + 1; columnNumber < roundOffColumnIndex; columnNumber++)
                    {
                        decimal num = RoundingCellValue(rowNumber, columnNumber);
                        sum = sum + num;
                    }

                    // Splits the row sum into the rounded total and the adjustment, according to
                    // the mode shown on the button.
                    numberUtility.GetRoundOffAndTotalValues(GetCurrentRoundOffValue(), sum, out decimal roundedNum, out decimal offValue);
                    debitNotesSpreadSheet.ActiveSheet.Range[rowNumber, totalColumnIndex].Value = roundedNum.ToString();
                    debitNotesSpreadSheet.ActiveGrid.InvalidateCell(rowNumber, totalColumnIndex);
                    debitNotesSpreadSheet.ActiveSheet.Range[rowNumber, roundOffColumnIndex].Value = offValue.ToString();
                    debitNotesSpreadSheet.ActiveGrid.InvalidateCell(rowNumber, roundOffColumnIndex);

                    // The grand total is built from the Total text just written rather than from
                    // roundedNum, so it matches what the sheet shows.
                    if (decimal.TryParse(debitNotesSpreadSheet.ActiveSheet.Range[rowNumber, totalColumnIndex].Value, out decimal total))
                    {
                        grandTotal += total;
                    }
                }

                // The grand total is shown in the label only and is not written to the sheet.
                var data = stringUtility.GetLocalCurrencyData(grandTotal);
                lblTotalAmount.Text = "Total Amount: " + data;
            }
            catch (Exception ec)
            {
                string error = "Exception while handling drop down item clicked event of the split round off button. Exception: " + ExceptionUtility.GetExceptionDetail(ec);
                _logger.Error(error);
                ShowErrorMessage(error, false);
            }
        }
        private void progressBar_ValueChanged(object sender, ProgressBarValueChangedEventArgs e)
        {

        }

        #endregion

        #region Private Methods

        private string GetDebitNoteRequest(DataRow row)
        {
            try
            {
                // Two embedded templates are used: the full voucher request, and a per-ledger
                // entry fragment that is appended once for each non-zero ledger amount.
                var assembly = Assembly.GetExecutingAssembly();
                StreamReader reader = new StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DN.xml"));
                StreamReader ledgerRequestFragmentReader = new StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicDN.xml"));
                string xmlRequest = string.Empty;
                string ledgerRequestFragment = string.Empty;
                using (reader)
                {
                    xmlRequest = reader.ReadToEnd();
                }
                using (ledgerRequestFragmentReader)
                {
                    ledgerRequestFragment = ledgerRequestFragmentReader.ReadToEnd();
                }

                List<string> ledgerList = new List<string>();
                // Ledger amount columns are expected to come right after Narration in the
                // DataTable.
                int dynamicLedgerStartIndex = row.Table.Columns["Narration"].Ordinal;

                int purchaseLedgerCount = PreProcessorLoader.GetInputLedgers()["Purchase"].Count();
                int expenseLedgerCount = PreProcessorLoader.GetInputLedgers()["Expenses / Income"].Count();
                int dutiesAndTaxesLedgerCount = PreProcessorLoader.GetInputLedgers()["Duties and Taxes"].Count();
                // The loop covers every ledger column counted from the three input ledger groups,
                // plus one more column. Example: Narration at ordinal 5 with 2 purchase, 1 expense
                // and 1 duty ledger takes ordinals 6 through 10, five columns in all.
                for (int i = dynamicLedgerStartIndex + 1; i <= (dynamicLedgerStartIndex + purchaseLedgerCount + expenseLedgerCount + dutiesAndTaxesLedgerCount + 1); i++)
                {
                    ledgerList.Add(row.Table.Columns[i].ColumnName);
                }

                string companyName = row["CompanyName"].ToString();
                // Placeholders are filled with plain string Replace, which changes every
                // occurrence. Any placeholder that is a prefix of another, such as @SellerAddress
                // and @SellerAddress1, must be replaced after the longer one, or the longer
                // placeholder would be corrupted.
                xmlRequest = xmlRequest.Replace(@"@CompanyName", stringUtility.HandleSpecialCharacterForRequest(companyName));
                // Dates go into the request as yyyyMMdd. Convert.ToDateTime throws on an empty or
                // unparsable cell, which fails this row.
                xmlRequest = xmlRequest.Replace(@"@InvoiceDate", Convert.ToDateTime(row["Invoice_Date"]).ToString("yyyyMMdd"));
                xmlRequest = xmlRequest.Replace(@"@DNDate", Convert.ToDateTime(row["DN_Date"]).ToString("yyyyMMdd"));
                xmlRequest = xmlRequest.Replace(@"@InvoiceNumber", stringUtility.HandleSpecialCharacterForRequest(row["Invoice_Number"].ToString()));
                xmlRequest = xmlRequest.Replace(@"@DNNumber", stringUtility.HandleSpecialCharacterForRequest(row["DN_Number"].ToString()));
                xmlRequest = xmlRequest.Replace(@"@SupplierName", stringUtility.HandleSpecialCharacterForRequest(row["Supplier_Name"].ToString()));
                xmlRequest = xmlRequest.Replace(@"@SellerName", stringUtility.HandleSpecialCharacterForRequest(row["Seller_Name"].ToString()));
                xmlRequest = xmlRequest.Replace(@"@SellerAddress1", stringUtility.HandleSpecialCharacterForRequest(row["Seller_Address1"].ToString()));
                xmlRequest = xmlRequest.Replace(@"@SellerAddress2", stringUtility.HandleSpecialCharacterForRequest(row["Seller_Address2"].ToString()));
                // @SellerAddress3 is cleared here, before @SellerAddress is replaced, for the
                // prefix reason above.
                xmlRequest = xmlRequest.Replace(@"@SellerAddress3", string.Empty);

                StringBuilder sellerAddress = new StringBuilder();
                sellerAddress.Append(stringUtility.HandleSpecialCharacterForRequest(row["Seller_Address1"].ToString()));
                sellerAddress.Append(("," + stringUtility.HandleSpecialCharacterForRequest(row["Seller_Address2"].ToString())));
                // TrimEnd drops the trailing comma when Address2 is empty. Example: "Road 1" and
                // "" give "Road 1," and then "Road 1". A leading comma stays when Address1 is
                // empty.
                string sellerAddressMerge = sellerAddress.ToString().TrimEnd(',');

                // This value was already escaped piece by piece above, so it is not passed through
                // HandleSpecialCharacterForRequest again.
                xmlRequest = xmlRequest.Replace(@"@SellerAddress", sellerAddressMerge);

                decimal supplierDebitAmount = decimal.Zero;
                // A missing or unparsable Total leaves the amount at zero. Parsed values are
                // rounded half away from zero to two places, so "1234.565" becomes 1234.57.
                if (row["Total"] != null && !string.IsNullOrWhiteSpace(row["Total"].ToString()) && decimal.TryParse(row["Total"].ToString(), out supplierDebitAmount))
                {
                    supplierDebitAmount = Decimal.Round(supplierDebitAmount, 2, MidpointRounding.AwayFromZero);
                }
                // The supplier side goes into the request as a negative amount. Example: a Total
                // of 1234.57 is sent as -1234.57.
                supplierDebitAmount = decimal.MinusOne * supplierDebitAmount;
                xmlRequest = xmlRequest.Replace(@"@SupplierDebitAmount", stringUtility.HandleSpecialCharacterForRequest(supplierDebitAmount.ToString()));
                xmlRequest = xmlRequest.Replace(@"@Narration", stringUtility.HandleSpecialCharacterForRequest(row["Narration"].ToString()));
                xmlRequest = xmlRequest.Replace(@"@VoucherType", stringUtility.HandleSpecialCharacterForRequest(row["Voucher_Type"].ToString()));


                string supplierName = row["Supplier_Name"].ToString();

                // The supplier must match a purchase ledger by name. Otherwise the request is not
                // built, and Upload marks the row Failed with this message.
                Ledger ledger = GetPurchaseLedgerByName(supplierName);
                if (ledger == null)
                {
                    throw new Exception("Invalid Supplier Name.");
                }

                StringBuilder supplierAddress = new StringBuilder();
                // Null address parts are skipped, but an empty non-null part still adds a comma.
                // TrimEnd below removes only trailing commas, so empty middle parts leave ",," in
                // the text.
                supplierAddress.Append((ledger.Address1 != null) ? stringUtility.HandleSpecialCharacterForRequest(ledger.Address1) : string.Empty);
                supplierAddress.Append((ledger.Address2 != null) ? ("," + stringUtility.HandleSpecialCharacterForRequest(ledger.Address2)) : string.Empty);
                supplierAddress.Append((ledger.Address3 != null) ? ("," + stringUtility.HandleSpecialCharacterForRequest(ledger.Address3)) : string.Empty);
                supplierAddress.Append((ledger.Address4 != null) ? ("," + stringUtility.HandleSpecialCharacterForRequest(ledger.Address4)) : string.Empty);
                supplierAddress.Append((ledger.Address5 != null) ? ("," + stringUtility.HandleSpecialCharacterForRequest(ledger.Address5)) : string.Empty);
                string supplierAddressMerge = supplierAddress.ToString().TrimEnd(',');

                string supplierAddress1 = string.Empty;
                string supplierState = ledger.State;
                string supplierGSTIN = ledger.PartyGSTIN;
                string supplierEmail = ledger.EmailAddress;
                string placeOfSupply = row["Place_of_Supply"].ToString();
                // A blank Place_of_Supply falls back to the ledger's state, and a non-blank
                // Supplier_GSTIN in the row overrides the ledger's GSTIN. Values from the row win
                // over ledger data.
                if (string.IsNullOrWhiteSpace(placeOfSupply))
                {
                    placeOfSupply = supplierState;
                }
                string supplierGSTINFromData = row["Supplier_GSTIN"].ToString();
                if (!string.IsNullOrWhiteSpace(supplierGSTINFromData))
                {
                    supplierGSTIN = supplierGSTINFromData;
                }

                // @SupplierAddress1 is always filled with an empty string and must be replaced
                // before @SupplierAddress because of the shared prefix.
                xmlRequest = xmlRequest.Replace(@"@SupplierAddress1", stringUtility.HandleSpecialCharacterForRequest(supplierAddress1));
                xmlRequest = xmlRequest.Replace(@"@SupplierAddress", supplierAddressMerge);
                xmlRequest = xmlRequest.Replace(@"@SupplierState", stringUtility.HandleSpecialCharacterForRequest(supplierState));
                xmlRequest = xmlRequest.Replace(@"@SupplierEmail", stringUtility.HandleSpecialCharacterForRequest(supplierEmail));
                xmlRequest = xmlRequest.Replace(@"@SupplierGSTIN", stringUtility.HandleSpecialCharacterForRequest(supplierGSTIN));
                xmlRequest = xmlRequest.Replace(@"@PlaceOfSupply", stringUtility.HandleSpecialCharacterForRequest(placeOfSupply));
                xmlRequest = xmlRequest.Replace(@"@NatureofReturn", stringUtility.HandleSpecialCharacterForRequest(row["Nature_of_Return"].ToString()));

                CompanyMaster companyMaster = GetCompanyMaster(companyName);

                // The numbered buyer placeholders are blanked first so the next Replace of
                // @BuyerAddress does not change their prefixes.
                xmlRequest = xmlRequest.Replace(@"@BuyerAddress1", string.Empty);
                xmlRequest = xmlRequest.Replace(@"@BuyerAddress2", string.Empty);
                xmlRequest = xmlRequest.Replace(@"@BuyerAddress3", string.Empty);
                xmlRequest = xmlRequest.Replace(@"@BuyerAddress4", string.Empty);
                xmlRequest = xmlRequest.Replace(@"@BuyerAddress", stringUtility.HandleSpecialCharacterForRequest(companyMaster.Address));
                // A state containing "Not Applicable" is blanked on the company master object
                // itself, so both BuyerState and CompanyState below get the empty value.
                if (!string.IsNullOrWhiteSpace(companyMaster.StateName) && companyMaster.StateName.Contains("Not Applicable"))
                {
                    companyMaster.StateName = string.Empty;
                }
                xmlRequest = xmlRequest.Replace(@"@BuyerState", stringUtility.HandleSpecialCharacterForRequest(companyMaster.StateName));
                xmlRequest = xmlRequest.Replace(@"@BuyerEmail", stringUtility.HandleSpecialCharacterForRequest(companyMaster.EMailAddress));
                xmlRequest = xmlRequest.Replace(@"@CompanyGSTIN", stringUtility.HandleSpecialCharacterForRequest(companyMaster.GSTRegistrationNumber));
                xmlRequest = xmlRequest.Replace(@"@CompanyState", stringUtility.HandleSpecialCharacterForRequest(companyMaster.StateName));

                foreach (string ledgerName in ledgerList)
                {
                    string ledgerValue = row[ledgerName].ToString();
                    // Blank cells and cells that parse to zero add no ledger entry. Text that is
                    // not blank and not numeric is not skipped; it reaches Convert.ToDecimal
                    // below, which throws and fails the row.
                    if (!string.IsNullOrWhiteSpace(ledgerValue))
                    {
                        if (decimal.TryParse(ledgerValue, out decimal result))
                        {
                            decimal value = decimal.Zero;
                            if (value.Equals(result))
                            {
                                continue;
                            }
                        }

                        // Each fragment goes in right after the last closing LEDGERENTRIES.LIST
                        // tag, so entries follow each other in column order. The base template
                        // needs at least one such tag for this insertion point to mean anything.
                        int lastIndex = xmlRequest.LastIndexOf("</LEDGERENTRIES.LIST>") + "</LEDGERENTRIES.LIST>".Length;
                        xmlRequest = xmlRequest.Insert(lastIndex, ledgerRequestFragment);

                        // Replace changes every occurrence, but only the fragment just inserted
                        // still holds the placeholders, because earlier fragments were filled in
                        // the iterations before.
                        xmlRequest = xmlRequest.Replace(@"@PurchaseLedgerName", stringUtility.HandleSpecialCharacterForRequest(ledgerName));

                        decimal val = Convert.ToDecimal(row[ledgerName]);
                        val = Decimal.Round(val, 2, MidpointRounding.AwayFromZero);
                        // The amount is written unescaped, rounded half away from zero to two
                        // places, and keeps the cell's sign, unlike the negated supplier amount.
                        xmlRequest = xmlRequest.Replace(@"@PurchaseAmount", val.ToString());
                    }
                }

                return xmlRequest;
            }
            catch (Exception ec)
            {
                string error = "Exception while getting purchase data. Exception: " + ExceptionUtility.GetExceptionDetail(ec);
                _logger.Error(error);
                // The error is logged and then rethrown so that Upload can record it on the row.
                throw;
            }
        }
        private void Upload(DataRow row)
        {
            try
            {
                // Only DEBITNOTE, compared case-insensitively after ToUpper, builds a request. A
                // blank or other type throws and is recorded as a failure below.
                string invoiceType = row["TransactionType"].ToString();
                if (string.IsNullOrWhiteSpace(invoiceType))
                {
                    throw new Exception("Invalid Transaction Type. It is null, empty or whitespace.");
                }

                string query = string.Empty;
                if (invoiceType.ToUpper() == "DEBITNOTE")
                {
                    query = GetDebitNoteRequest(row);
                }
                else
                {
                    throw new Exception("Invalid Transaction Type.");
                }

                // An empty request is not sent. The row then keeps whatever Status it already had.
                if (!string.IsNullOrWhiteSpace(query))
                {
                    uiHelper.SendRequest(row, query);
                }
            }
            catch (Exception ec)
            {
                string error = "Exception while uploading the data into tally. Exception: " + ExceptionUtility.GetExceptionDetail(ec);
                row["StatusComments"] = error;
                row["Status"] = "Failed";
                _logger.Error(error);
            }
        }
        private void PopulateUploadStatusDetails(out int successCount, out int failedCount)
        {
            try
            {
                // DataTable rows are matched to sheet rows by position, starting at
                // actualDataStartRow. This assumes ResultDataTable holds the sheet's data rows in
                // the same order with none skipped.
                int rowIndex = actualDataStartRow;

                successCount = 0;
                failedCount = 0;
                foreach (DataRow row in ResultDataTable.Rows)
                {
                    string uploadStatus = row["Status"].ToString();

                    debitNotesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value = uploadStatus;
                    debitNotesSpreadSheet.ActiveSheet.Range[rowIndex, statusCommentsColumnIndex].Value = row["StatusComments"].ToString();

                    // Only the exact status "Failed" is coloured red and counted as failed. Any
                    // other value, blank included, is coloured green and counted as success.
                    debitNotesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Color = ("Failed".Equals(uploadStatus)) ? Color.Red : Color.Green;
                    debitNotesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Font.Color = Syncfusion.XlsIO.ExcelKnownColors.White;
                    debitNotesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.HorizontalAlignment = Syncfusion.XlsIO.ExcelHAlign.HAlignCenter;
                    debitNotesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.FillPattern = Syncfusion.XlsIO.ExcelPattern.Solid;

                    // The cells are invalidated so the grid repaints the new values and colours.
                    debitNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusColumnIndex);
                    debitNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusCommentsColumnIndex);

                    rowIndex++;

                    if ("Failed".Equals(uploadStatus))
                    {
                        failedCount = failedCount + 1;
                    }
                    else
                    {
                        successCount = successCount + 1;
                    }
                }
            }
            catch (Exception ec)
            {
                _logger.Error("Exception while populating the upload status details. Exception: " + ExceptionUtility.GetExceptionDetail(ec));
                throw;
            }
        }
        private void IncrementProgressBarValue(int value)
        {
            try
            {
                // Exceptions, such as a value going past the bar's limits, are logged with the
                // message only and not rethrown, so progress updates never stop an upload.
                progressBar.Value += value;
            }
            catch (Exception ec)
            {
                _logger.Error("Exception while incrementing the progress bar value. Exception: " + ec.Message);
            }
        }
        private void PopulateSupplierDetailFromGSTIN()
        {
            try
            {
                // The loop below uses the grid's row count as an exclusive upper bound on sheet
                // row numbers.
                int usedRows = debitNotesSpreadSheet.ActiveGrid.RowCount;
                if (usedRows > 0)
                {
                    int usedColumns = debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < usedColumns; i++)
                    {
                        if ("Supplier_Name".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            supplierNameColumnIndex = i + 1;
                        }
                        else if ("Supplier_GSTIN".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            supplierGstInColumnIndex = i + 1;
                        }
                        else if ("Place_of_Supply".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            placeOfSupplyColumnIndex = i + 1;
                        }
                    }

                    // All three headers must be present, otherwise no rows change. A found index
                    // stays in its field for later actions.
                    if (supplierNameColumnIndex != -1 && supplierGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1)
                    {
                        for (int rowNumber = actualDataStartRow; rowNumber < usedRows; rowNumber++)
                        {
                            string gstin = debitNotesSpreadSheet.ActiveSheet.Range[rowNumber, supplierGstInColumnIndex].Value;
                            // GSTINs that are not in GSTINToSupplierMap, or that map to null,
                            // leave the row untouched. A matched supplier overwrites both name and
                            // place of supply, and a blank ledger value clears the cell.
                            if (GSTINToSupplierMap.ContainsKey(gstin) && (GSTINToSupplierMap[gstin] != null))
                            {
                                Ledger supplier = GSTINToSupplierMap[gstin];
                                //Set the supplier name.
                                if (!string.IsNullOrWhiteSpace(supplier.Name))
                                {
                                    debitNotesSpreadSheet.ActiveSheet.Range[rowNumber, supplierNameColumnIndex].Value = supplier.Name;
                                    debitNotesSpreadSheet.ActiveGrid.InvalidateCell(rowNumber, supplierNameColumnIndex);
                                }
                                else
                                {
                                    debitNotesSpreadSheet.ActiveSheet.Range[rowNumber, supplierNameColumnIndex].Value = string.Empty;
                                    debitNotesSpreadSheet.ActiveGrid.InvalidateCell(rowNumber, supplierNameColumnIndex);
                                }

                                //Set the Place of Supply
                                if (!string.IsNullOrWhiteSpace(supplier.State))
                                {
                                    debitNotesSpreadSheet.ActiveSheet.Range[rowNumber, placeOfSupplyColumnIndex].Value = supplier.State;
                                    debitNotesSpreadSheet.ActiveGrid.InvalidateCell(rowNumber, placeOfSupplyColumnIndex);
                                }
                                else
                                {
                                    debitNotesSpreadSheet.ActiveSheet.Range[rowNumber, placeOfSupplyColumnIndex].Value = string.Empty;
                                    debitNotesSpreadSheet.ActiveGrid.InvalidateCell(rowNumber, placeOfSupplyColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ec)
            {
                _logger.Error("Exception while getting supplier name from GSTIN. Exception: " + ExceptionUtility.GetExceptionDetail(ec));
                throw;
            }
        }
        private bool HasAnyFailedRecords()
        {
            try
            {
                bool failedRecordsFound = false;
                // Scans the sheet's Status column, not the DataTable, across as many rows as
                // ResultDataTable holds. The result is only meaningful after
                // PopulateUploadStatusDetails has written statuses.
                for (int rowIndex = actualDataStartRow; rowIndex < (actualDataStartRow + ResultDataTable.Rows.Count); rowIndex++)
                {
                    string status = debitNotesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(status) && "Failed".Equals(status))
                    {
                        failedRecordsFound = true;
                    }
                }
                return failedRecordsFound;
            }
            catch (Exception ec)
            {
                string error = "Exception while checking has any failed records. Exception: " + ExceptionUtility.GetExceptionDetail(ec);
                _logger.Error(error);
                throw;
            }
        }
        private void ReloadFailedEntries()
        {
            try
            {
                bool hasAnyFailed = HasAnyFailedRecords();
                if (!hasAnyFailed)
                {
                    ShowSuccessMessage("There are no Failed records in Sheet.");
                    return;
                }
                // Keeps Failed rows and rows with a blank status, and deletes every other row.
                // After a delete the rows below move up, so rowIndex is stepped back to check the
                // row that now sits at the same index.
                for (int rowIndex = actualDataStartRow; rowIndex < (actualDataStartRow + ResultDataTable.Rows.Count); rowIndex++)
                {
                    string status = debitNotesSpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value;
                    if (!string.IsNullOrWhiteSpace(status) && !"Failed".Equals(status))
                    {
                        debitNotesSpreadSheet.ActiveSheet.DeleteRow(rowIndex);
                        rowIndex--;
                    }
                }
                // The trimmed sheet is saved as a new timestamped workbook (pattern
                // ddMMyyyy_HHmmss) under the Input folder of AppDataFolder, then reopened. Loaded
                // data thus comes from that saved copy and not from the original file.
                string destFolder = Path.Combine(AppDataFolder, "Input");
                string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
                destFolder = Path.Combine(destFolder, fileName);
                debitNotesSpreadSheet.Workbook.SaveAs(destFolder);
                debitNotesSpreadSheet.Open(destFolder);
            }
            catch (Exception ec)
            {
                string error = "Exception while reloading failed entries. Exception: " + ExceptionUtility.GetExceptionDetail(ec);
                _logger.Error(error);
                throw;
            }
        }
        private void PopulatePlaceOfSupplyFromGSTIN()
        {
            try
            {
                int usedRows = debitNotesSpreadSheet.ActiveGrid.RowCount;
                if (usedRows > 0)
                {
                    int usedColumns = debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < usedColumns; i++)
                    {
                        if ("Supplier_GSTIN".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            supplierGstInColumnIndex = i + 1;
                        }
                        else if ("Place_of_Supply".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            placeOfSupplyColumnIndex = i + 1;
                        }
                    }

                    if (supplierGstInColumnIndex != -1 && placeOfSupplyColumnIndex != -1)
                    {
                        for (int rowNumber = actualDataStartRow; rowNumber < usedRows; rowNumber++)
                        {
                            string gstin = debitNotesSpreadSheet.ActiveSheet.Range[rowNumber, supplierGstInColumnIndex].Value;

                            var placeOfSupply = debitNotesSpreadSheet.ActiveSheet.Range[rowNumber, placeOfSupplyColumnIndex].Value;
                            // Only blank place-of-supply cells are filled. The first two GSTIN
                            // characters are the lookup key, and GSTINs shorter than two
                            // characters or with no map entry are skipped.
                            if (string.IsNullOrWhiteSpace(placeOfSupply) && !string.IsNullOrWhiteSpace(gstin) && gstin.Length >= 2)
                            {
                                var key = gstin.Substring(0, 2);

                                // A new state map is built for each row that needs one, so this
                                // lookup is repeated for every blank cell.
                                var gstMap = new GstInUtility().GetStateAndGstNumberMap();
                                if(gstMap.ContainsKey(key))
                                {
                                    placeOfSupply = gstMap[key];

                                    debitNotesSpreadSheet.ActiveSheet.Range[rowNumber, placeOfSupplyColumnIndex].Value = placeOfSupply;
                                    debitNotesSpreadSheet.ActiveGrid.InvalidateCell(rowNumber, placeOfSupplyColumnIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ec)
            {
                _logger.Error("Exception while populating place of supply from GSTIN. Exception: " + ExceptionUtility.GetExceptionDetail(ec));
                throw;
            }
        }
        private void PopulateSupplierAliasNameMap()
        {
            try
            {
                // The result is cached in SupplierAliasNameMap; SetSupplierNameFromAliasName
                // reloads it only while it is null or empty.
                SupplierAliasNameMap = new LedgerBL().GetPurchasePartyNameLedgersWithAliasName();
            }
            catch (Exception ec)
            {
                _logger.Error("Exception while populatig supplier name from alias. Exception: " + ExceptionUtility.GetExceptionDetail(ec));
                throw;
            }
        }
        private void SetSupplierNameFromAliasName()
        {
            try
            {
                int usedRows = debitNotesSpreadSheet.ActiveGrid.RowCount;
                if (usedRows > 0)
                {
                    int usedColumns = debitNotesSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    for (int i = 0; i < usedColumns; i++)
                    {
                        // Stops at the first Supplier_Name header; a later duplicate column is
                        // ignored.
                        if ("Supplier_Name".Equals(debitNotesSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                        {
                            supplierNameColumnIndex = i + 1;
                            break;
                        }
                    }

                    if (supplierNameColumnIndex != -1)
                    {
                        // The alias map is loaded lazily. If it is still empty after loading, no
                        // names are changed.
                        if (SupplierAliasNameMap == null || !SupplierAliasNameMap.Any())
                        {
                            PopulateSupplierAliasNameMap();
                        }

                        if (SupplierAliasNameMap != null && SupplierAliasNameMap.Any())
                        {
                            for (int rowNumber = actualDataStartRow; rowNumber < usedRows; rowNumber++)
                            {
                                string currentSupplierName = debitNotesSpreadSheet.ActiveSheet.Range[rowNumber, supplierNameColumnIndex].Value;

                                // Cells whose text is an alias key are replaced by the mapped
                                // supplier name. Keys with a blank mapped name leave the cell as
                                // it is.
                                if (SupplierAliasNameMap.ContainsKey(currentSupplierName))
                                {
                                    string newSupplierName = SupplierAliasNameMap[currentSupplierName];
                                    if (!string.IsNullOrWhiteSpace(newSupplierName))
                                    {
                                        debitNotesSpreadSheet.ActiveSheet.Range[rowNumber, supplierNameColumnIndex].Value = newSupplierName;
                                        debitNotesSpreadSheet.ActiveGrid.InvalidateCell(rowNumber, supplierNameColumnIndex);
                                    }
                                }
                            }
                        }
                    }
                }
                // The success message appears even when the column was not found or no name
                // changed.
                ShowSuccessMessage("Supplier Name is successfully set from Alias Name.");
            }
            catch (Exception ec)
            {
                _logger.Error("Exception while setting supplier name from alias name. Exception: " + ExceptionUtility.GetExceptionDetail(ec));
                throw;
            }
        }
        private string GetCurrentRoundOffValue()
        {
            try
            {
                // The button caption is the mode chosen in splitRoundOffButton_DropDowItemClicked.
                // Before any choice is made it is whatever text the button started with.
                return splitRoundOffButton.Text;
            }
            catch (Exception ec)
            {
                _logger.Error("Exception while getting current round off value. Exception: " + ExceptionUtility.GetExceptionDetail(ec));
                throw;
            }
        }
        /// <summary>
        /// Rounds a cell to two decimals in place and returns its numeric value. Cells that are not
        /// numeric count as zero toward the row sum.
        /// </summary>
        private decimal RoundingCellValue(int rowIndex, int columnIndex)
        {
            try
            {
                decimal num = decimal.Zero;

                var value = debitNotesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value;
                // First pass on the stored value: "12.345" has three decimals, so it becomes 12.35
                // and is written back. Values with two or fewer decimals are left unchanged. If
                // parsing fails, num ends up zero.
                if (decimal.TryParse(value, out num) && !HasValidDecimal(value))
                {
                    num = Math.Round(num, 2, MidpointRounding.AwayFromZero);
                    debitNotesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = num.ToString();
                    debitNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                }
                // The displayed text can differ from the stored value, for example through cell
                // formatting. When it is not numeric, the result from the stored value is
                // returned.
                var displayText = debitNotesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].DisplayText;
                if (!decimal.TryParse(displayText, out _))
                {
                    return num;
                }
                // Second pass on the displayed text, so the value returned and written back is the
                // one the user sees, rounded the same way.
                if (decimal.TryParse(displayText, out num) && !HasValidDecimal(displayText))
                {
                    num = Math.Round(num, 2, MidpointRounding.AwayFromZero);
                    debitNotesSpreadSheet.ActiveSheet.Range[rowIndex, columnIndex].Value = num.ToString();
                    debitNotesSpreadSheet.ActiveGrid.InvalidateCell(rowIndex, columnIndex);
                }
                return num;
            }
            catch (Exception ec)
            {
                _logger.Error("Exception while rounding cell vlaue. Exception: " + ExceptionUtility.GetExceptionDetail(ec));
                throw;
            }
        }
        private bool HasValidDecimal(string s)
        {
            try
            {
                // Blank text and text without a dot count as valid, so the callers leave such
                // values unrounded.
                if (string.IsNullOrWhiteSpace(s) || s.IndexOf(".") == -1)
                {
                    return true;
                }
                // Counts the characters after the first dot. Example: "12.345" has length 6 and a
                // dot at index 2, so 6 - 2 - 1 = 3 digits, which is more than 2, and the method
                // returns false.
                return ((s.Length - s.IndexOf(".")) - 1) <= 2;
            }
            catch (Exception ec)
            {
                _logger.Error("Exception while checking is Decimal has valid decimal points. Exception: " + ExceptionUtility.GetExceptionDetail(ec));
                throw;
            }
        }

        #endregion

        #region Designer Part

        #region Member Variables



        #endregion

        #endregion
    }
}
