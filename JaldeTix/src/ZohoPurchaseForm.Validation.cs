/*
 * Verifies a purchase spreadsheet before its data goes to Zoho. It saves the grid to a timestamped
 * CSV, builds new pre-processor objects around that file, and loads the rows into ResultDataTable.
 * It then checks the sheet cell by cell and puts a comment on every bad cell. Column positions
 * come from the header text in row 1 and are stored in form fields. The row checks and the ledger
 * checks both use those fields. Ledger names that Zoho lacks are collected into the four
 * invalidInput lists, so the caller can offer to create them.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using JaldeTix.Helper.Interface;
using JaldeTix.Properties;
using Microsoft.Win32;
using PreProcessorLoader.Interface;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator.Interface;
using JaldeTix.Zoho;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.ExceptionHelper;
using ZohoBusinessLayer.Interface;


namespace JaldeTix
{
    public partial class ZohoPurchaseForm : Form
    {
        #region Private Methods

        /// <summary>
        /// Returns true only when the loader accepts the table schema and every row and ledger
        /// check passes. A false result means an error popup was shown or the ledger creation form
        /// was opened. Exceptions are logged and rethrown. showSuccessPopUp also turns on trimming
        /// of supplier names and invoice numbers, and the final success message.
        /// </summary>
        private bool PopulateResultDataTableAndValidateData(bool showSuccessPopUp)
        {
            try
            {
                SaveTemplateFile();
                // ValidationInputLedgers fills these lists and the code below reads them. Clearing
                // them first stops names from an earlier verification from being offered again.
                invalidInputPurchasePartyNameLedgers.Clear();
                invalidInputPurchaseLedgers.Clear();
                invalidInputTaxLedgers.Clear();
                invalidInputExpenseLedgers.Clear();

                // Populate input ledgers.
                SetInputPurchaseLedgers();
                SetInputTaxLedgers();
                SetInputExpenseLedgers();

                var appDataFilePath = Path.Combine(AppDataFolder, "Input");
                // The name is the current local time as day, month, year, underscore, hours,
                // minutes, seconds. Each run keeps its own snapshot, but two runs within the same
                // second write to the same file.
                var filepath = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";

                // Saving the input for future needs
                appDataFilePath = Path.Combine(appDataFilePath, filepath);

                SaveInputFile(appDataFilePath);

                // This is set before SetPreProcessors, which passes EntityMetadata to the new
                // loader and uploader.
                EntityMetadata.FilePath = appDataFilePath;

                //Set the pre-processor for purchase
                this.SetPreProcessors();

                // The new loader builds an empty table here. ValidateInput checks that table and
                // fills errorMessage when it rejects it.
                ResultDataTable = this.PreProcessorLoader.CreateTableSchema();

                if (!this.PreProcessorLoader.ValidateInput(ResultDataTable, out var errorMessage))
                {
                    this.ShowErrorMessage(errorMessage, true);

                    return false;
                }

                // Trimming only happens on the path that shows a success popup. A verification
                // without the popup reads the file exactly as first saved.
                if (showSuccessPopUp)
                {
                    // Trim details
                    TrimColumnValues("Supplier_Name");
                    TrimColumnValues("Invoice_Number");

                    // Save again and rebuild the table from that file, because the loader keeps the
                    // rows it read when the table was first built.
                    SaveInputFile(appDataFilePath);
                    ResultDataTable = this.PreProcessorLoader.CreateTableSchema();
                }

                // Rows are read from the saved CSV, not from the grid. ResultDataTable therefore
                // mirrors the file written above, including the trimmed values when trimming ran.
                this.PreProcessorLoader.ReadData(ResultDataTable, appDataFilePath);

                PopulateSummary();

                //Clear the comments, if any before error validation.
                purchaseSpreadSheet.ActiveSheet.Comments.Clear();
                // Every failed check below adds a cell comment. Clearing first and repainting
                // removes markers left by a previous run from cells that have since been
                // corrected.
                purchaseSpreadSheet.ActiveGrid.Invalidate();

                if (!ValidateInputDataAndSetError(out string validationError))
                {
                    // The lists are non-empty only when ValidationInputLedgers ran and flagged
                    // something. An empty sheet or a missing required column returns before that,
                    // leaves the lists empty, and goes straight to the error popup.
                    if ((invalidInputPurchasePartyNameLedgers != null && invalidInputPurchasePartyNameLedgers.Count() > 0) ||
                        (invalidInputPurchaseLedgers != null && invalidInputPurchaseLedgers.Count() > 0) ||
                        (invalidInputExpenseLedgers != null && invalidInputExpenseLedgers.Count() > 0) ||
                        (invalidInputTaxLedgers != null && invalidInputTaxLedgers.Count() > 0))
                    {
                        // A supplier name is added once per offending row, so a supplier on three
                        // rows would be counted three times. Distinct removes the repeats before
                        // the count is shown. The other lists get one entry per flagged header
                        // column.
                        invalidInputPurchasePartyNameLedgers = invalidInputPurchasePartyNameLedgers.Distinct().ToList();

                        // Answering No skips creation and falls through to the error popup below.
                        if (System.Windows.Forms.MessageBox.Show(string.Format("{0} supplier(s) name, {1} purchase ledgers, {2} tax ledgers and {3} expense ledgers are not available in Zoho. Do you want to create it?", invalidInputPurchasePartyNameLedgers.Count, invalidInputPurchaseLedgers.Count, invalidInputTaxLedgers.Count, invalidInputExpenseLedgers.Count), "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                        {
                            // The map links supplier names to their GSTIN from the sheet. A name
                            // without an entry gets an empty GSTIN in the lambda below.
                            Dictionary<string, string> supplierGstInSheetMap = PopulateSupplierGstInMapFromSheet();

                            // Each kind of missing name gets a different parent: suppliers become
                            // vendor ledgers with their GSTIN, purchase ledgers income, expense
                            // ledgers expenses, and tax ledgers other_current_liability. Purchase,
                            // expense and tax names are upper case because they come from
                            // upper-cased headers. Supplier names keep their spelling from the
                            // sheet.
                            var purchasePartyLedgers = invalidInputPurchasePartyNameLedgers.Select(l => { return new LedgerCreation() { Name = l, Parent = "vendor", PartyGSTIN = supplierGstInSheetMap != null && supplierGstInSheetMap.ContainsKey(l) ? supplierGstInSheetMap[l] : string.Empty }; }).ToList();

                            purchasePartyLedgers = purchasePartyLedgers.Union(invalidInputPurchaseLedgers.Select(l => { return new LedgerCreation() { Name = l, Parent = "income" }; })).ToList();
                            purchasePartyLedgers = purchasePartyLedgers.Union(invalidInputExpenseLedgers.Select(l => { return new LedgerCreation() { Name = l, Parent = "expenses" }; })).ToList();
                            purchasePartyLedgers = purchasePartyLedgers.Union(invalidInputTaxLedgers.Select(l => { return new LedgerCreation() { Name = l, Parent = "other_current_liability" }; })).ToList();

                            // Show opens the form without waiting, so this method returns false at
                            // once. CreatePurchasePartyNameLedgersForm_NewLedgerCreated handles
                            // the event raised once ledgers are created.
                            var form = new ZohoCreateNewLedgerForm(uiHelper, EntityMetadata, purchasePartyLedgers, ZohoConfiguration);

                            form.NewLedgerCreated += CreatePurchasePartyNameLedgersForm_NewLedgerCreated;
                            form.Show();

                            return false;
                        }
                    }

                    // validationError is either a specific message for a missing column or empty
                    // sheet, or the generic failure text.
                    ShowErrorMessage(validationError, true);

                    return false;
                }

                if (showSuccessPopUp)
                {

                    ShowSuccessMessage("Verification process is completed successfully. No Error found.");
                }

                return true;
            }
            catch (BlankColumnNameException bce)
            {
                // Blank and duplicate column problems get their own log text. Every exception is
                // rethrown, so callers must handle it.
                var exceptionDetail = "Blank column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(bce);

                _logger.Error(exceptionDetail);

                throw;
            }
            catch (DuplicateColumnException dce)
            {
                var exceptionDetail = "Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(dce);

                _logger.Error(exceptionDetail);

                throw;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating the result datatable. Exception: " + ExceptionUtility.GetExceptionDetail(ex));

                throw;
            }
        }

        /// <summary>
        /// Replaces all three pre-processor objects with new instances on every verification, so
        /// nothing read in a previous run is reused. The loader takes inputLedgers, which the
        /// Set*Ledgers calls fill just before this.
        /// </summary>
        private void SetPreProcessors()
        {
            try
            {
                this.PreProcessorLoader = new PreProcessorLoader.PurchasePreProcessorLoader(EntityMetadata, inputLedgers);
                this.PreProcessorUploader = new PreProcessorUploader.PurchasePreProcessorUploader(EntityMetadata);
                this.Validator = new PreProcessorUploader.Validator.PurchaseValidator();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting pre processors. Exception: " + ExceptionUtility.GetExceptionDetail(ex));

                throw;
            }
        }

        /// <summary>
        /// Returns true only when every data row passes and ValidationInputLedgers finds no missing
        /// ledger with a value. Rows keep being checked after a failure, so all bad cells get
        /// comments in one pass. errorMessage then holds the shared generic text.
        /// </summary>
        private bool ValidateInputDataAndSetError(out string errorMessage)
        {
            try
            {
                bool returnStatus = true;
                errorMessage = string.Empty;
                // Each index is reset to -1, meaning not found. A header removed since the last
                // run is then reported instead of reusing a stale position. Stored indices are
                // 1-based, ready for Range[row, column].
                supplierNameColumnIndex = -1;
                supplierGstInColumnIndex = -1;
                statusColumnIndex = -1;
                statusCommentsColumnIndex = -1;
                totalColumnIndex = -1;
                narrationColumnIndex = -1;
                roundOffColumnIndex = -1;
                invoiceDateColumnIndex = -1;
                invoiceNumberColumnIndex = -1;
                purchaseChildVoucherTypeColumnIndex = -1;

                // The used range must reach at least actualDataStartRow - 1 rows. For example,
                // with a data start row of 2, at least one used row is required.
                if (purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count() < this.actualDataStartRow - 1)
                {
                    errorMessage = "Purchase sheet is invalid and has does not have column values.";

                    return false;
                }

                // The header width from row 1 also limits the blank-row test and the column scan.
                int columnCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                // Populate Column Index
                for (int i = 0; i < columnCount; i++)
                {
                    // Columns[i] is zero-based while Range columns are 1-based, hence i + 1.
                    // Headers must match exactly, and if a header appears twice the later column
                    // wins.
                    if ("Supplier_Name".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        supplierNameColumnIndex = i + 1;
                    }

                    if ("Supplier_GSTIN".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        supplierGstInColumnIndex = i + 1;
                    }

                    if ("Status".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        statusColumnIndex = i + 1;
                    }

                    if ("StatusComments".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        statusCommentsColumnIndex = i + 1;
                    }

                    if ("Narration".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        narrationColumnIndex = i + 1;
                    }

                    if ("Invoice_Date".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        invoiceDateColumnIndex = i + 1;
                    }

                    if ("Invoice_Number".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        invoiceNumberColumnIndex = i + 1;
                    }

                    if ("Total".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        // RoundOff is not found by name; it is taken to be the column just left of
                        // Total. If Total is at zero-based position 7, totalColumnIndex becomes 8
                        // and roundOffColumnIndex 7. That puts the round-off column inside the
                        // debit sum range below.
                        roundOffColumnIndex = i;
                        totalColumnIndex = i + 1;
                    }

                    if ("Voucher_Type".Equals(purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[i].DisplayText))
                    {
                        purchaseChildVoucherTypeColumnIndex = i + 1;
                    }

                }

                // The columns are checked in this order, and the first missing one ends
                // validation. Supplier_GSTIN is located but not required.
                if (supplierNameColumnIndex == -1)
                {
                    errorMessage = "Supplier_Name column does not exists.";
                    return false;
                }

                if (statusColumnIndex == -1)
                {
                    errorMessage = "Status column does not exists.";
                    return false;
                }

                if (statusCommentsColumnIndex == -1)
                {
                    errorMessage = "StatusComments column does not exists.";
                    return false;
                }

                if (totalColumnIndex == -1)
                {
                    errorMessage = "Total column does not exists.";
                    return false;
                }

                if (narrationColumnIndex == -1)
                {
                    errorMessage = "Narration column does not exists.";
                    return false;
                }

                if (roundOffColumnIndex == -1)
                {
                    errorMessage = "RoundOff column does not exists.";
                    return false;
                }

                if (invoiceDateColumnIndex == -1)
                {
                    errorMessage = "Invoice_Date column does not exists.";
                    return false;
                }

                if (invoiceNumberColumnIndex == -1)
                {
                    errorMessage = "Invoice_Number column does not exists";
                    return false;
                }

                if (purchaseChildVoucherTypeColumnIndex == -1)
                {
                    errorMessage = "Voucher_Type column does not exists.";
                    return false;
                }

                // This is the used-range row count, so rows beyond the last used row are never
                // checked.
                int rowCount = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows.Count();

                // The upper bound is inclusive. The loop stops at the first row that is blank
                // across the header width, so rows after a gap are not validated.
                for (int i = this.actualDataStartRow; i < rowCount + 1; i++)
                {
                    if (purchaseSpreadSheet.ActiveSheet.Range[i, 1, i, columnCount].IsBlank)
                    {
                        break;
                    }

                    // Only a blank displayed date is flagged here.
                    if (string.IsNullOrWhiteSpace(purchaseSpreadSheet.ActiveSheet.Range[i, invoiceDateColumnIndex].DisplayText))
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[i, invoiceDateColumnIndex].AddComment().Text = "Invoice Date is not at per DD-MMM-YY format.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(i, invoiceDateColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        returnStatus = false;
                    }

                    if (string.IsNullOrWhiteSpace(purchaseSpreadSheet.ActiveSheet.Range[i, invoiceNumberColumnIndex].DisplayText))
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[i, invoiceNumberColumnIndex].AddComment().Text = "Kindly provide valid Invoice Number.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(i, invoiceNumberColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        returnStatus = false;
                    }

                    if (string.IsNullOrWhiteSpace(purchaseSpreadSheet.ActiveSheet.Range[i, supplierNameColumnIndex].DisplayText))
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[i, supplierNameColumnIndex].AddComment().Text = "Kindly select valid supplier name.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(i, supplierNameColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        returnStatus = false;
                    }

                    if (string.IsNullOrWhiteSpace(purchaseSpreadSheet.ActiveSheet.Range[i, purchaseChildVoucherTypeColumnIndex].DisplayText))
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[i, purchaseChildVoucherTypeColumnIndex].AddComment().Text = "Kindly provide valid voucher type.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(i, purchaseChildVoucherTypeColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        returnStatus = false;
                    }

                    // Unknown voucher types are flagged only when the cell is not blank. A blank
                    // cell gets one comment from the check above, not two.
                    string tempvchType = purchaseSpreadSheet.ActiveSheet.Range[i, purchaseChildVoucherTypeColumnIndex].DisplayText;
                    if (!string.IsNullOrWhiteSpace(tempvchType) && !purchaseChildVoucherTypes.Contains(tempvchType))
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[i, purchaseChildVoucherTypeColumnIndex].AddComment().Text = "Voucher Type does not exists in tally.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(i, purchaseChildVoucherTypeColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        returnStatus = false;
                    }

                    string statusValue = purchaseSpreadSheet.ActiveSheet.Range[i, statusColumnIndex].DisplayText;
                    // The only accepted status values are blank and exactly NotStarted.
                    if (!string.IsNullOrWhiteSpace(statusValue) && !"NotStarted".Equals(statusValue))
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[i, statusColumnIndex].AddComment().Text = "Status value is incorrect. It should be NotStarted or blank.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(i, statusColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        returnStatus = false;
                    }

                    // totalValue stays 0 when the Total cell is blank or does not parse. The
                    // comparison below then flags the row again unless the debit columns also sum
                    // to 0.
                    decimal totalValue = 0;
                    string totalValueString = purchaseSpreadSheet.ActiveSheet.Range[i, totalColumnIndex].DisplayText;
                    
                    if (string.IsNullOrWhiteSpace(totalValueString))
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[i, totalColumnIndex].AddComment().Text = "Total value can not be blank.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(i, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        returnStatus = false;
                    }
                    else if(!decimal.TryParse(totalValueString, out totalValue))
                    {
                        purchaseSpreadSheet.ActiveSheet.Range[i, totalColumnIndex].AddComment().Text = "Total value is not a valid decimal.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(i, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        returnStatus = false;
                    }

                    decimal totalDebitAmount = 0;

                    // The debit columns lie strictly between Narration and Total. For example,
                    // with Narration at 5 and Total at 10, columns 6 to 9 are summed, and 9 is the
                    // round-off column. Values 1000, 180, 0 and -0.40 sum to 1179.60, which
                    // matches a Total of 1179.60.
                    for (int j = narrationColumnIndex + 1; j < totalColumnIndex; j++)
                    {
                        // RoundingCellValue supplies the number that is summed. The cell text is
                        // separately checked below as a decimal.
                        decimal cellValue = RoundingCellValue(i, j);

                        totalDebitAmount += cellValue;

                        string cellText = purchaseSpreadSheet.ActiveSheet.Range[i, j].DisplayText;

                        if (!string.IsNullOrWhiteSpace(cellText) && !decimal.TryParse(cellText, out decimal decimalValue))
                        {
                            purchaseSpreadSheet.ActiveSheet.Range[i, j].AddComment().Text = "Decimal values are invalid.";
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(i, j);
                            errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                            returnStatus = false;
                        }
                    }

                    // The totals are compared exactly with no tolerance. The cell comment shows
                    // the computed debit total so the user can see the difference.
                    if (totalValue - totalDebitAmount != 0)
                    {
                        // Total is not matching.
                        purchaseSpreadSheet.ActiveSheet.Range[i, totalColumnIndex].AddComment().Text = string.Format("Total value is not matching. Total debit amount is: {0}", totalDebitAmount.ToString());
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(i, totalColumnIndex);
                        errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                        returnStatus = false;
                    }
                }

                // The ledger check runs even when the row checks failed, so missing ledgers are
                // still collected. If it fails, it also sets the generic error text.
                if (!ValidationInputLedgers())
                {
                    errorMessage = "Verification process is failed as found some issue on data. Kindly correct it and re-verfiy.";
                    return false;
                }

                return returnStatus;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while marking error for invalid input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));

                throw;
            }
        }

        /// <summary>
        /// Compares the ledger names found in the input with the ledgers held in ledgersMap. Both
        /// sides are upper-cased, so the match ignores case. Supplier names are checked row by row,
        /// while purchase, expense and tax ledgers are checked by header column. Missing names are
        /// added to the invalidInput lists that PopulateResultDataTableAndValidateData reads.
        /// </summary>
        private bool ValidationInputLedgers()
        {
            try
            {
                // First throws if the loader has no entry for a key. The catch below logs that and
                // rethrows.
                var purchaseLedgers = this.PreProcessorLoader.GetInputLedgers().First(l => "Purchase".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                var purchasePartyLedgers = this.PreProcessorLoader.GetInputLedgers().First(l => "PurchasePartyNameLedgers".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                var taxLedgers = this.PreProcessorLoader.GetInputLedgers().First(l => "Duties and Taxes".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();
                var expenseLedgers = this.PreProcessorLoader.GetInputLedgers().First(l => "Expenses / Income".Equals(l.Key)).Value.Select(l => l.ToUpper()).ToList();

                var taxLedgersAvailables = ledgersMap["TaxLedger"].Select(l => l.Name.ToUpper()).ToList();
                var purchaseLedgersAvailables = ledgersMap["PurchaseAndExpenseLedger"].Select(l => l.Name.ToUpper()).ToList();
                var expenseLedgersAvailables = ledgersMap["ExpenseLedgers"].Select(l => l.Name.ToUpper()).ToList();
                var purchasePartyLedgersAvailables = ledgersMap["PurchasePartyNameLedgers"].Select(l => l.Name.ToUpper()).ToList();

                // A purchase column passes if it matches any tax, purchase-and-expense or expense
                // ledger. Tax and expense columns are checked only against their own list.
                purchaseLedgersAvailables = taxLedgersAvailables.Union(purchaseLedgersAvailables).Union(expenseLedgersAvailables).ToList();

                // Except gives the distinct input names that Zoho does not have.
                var invalidPurchaseLedgers = purchaseLedgers.Except(purchaseLedgersAvailables).ToList();
                var invalidPurchasePartyNameLedgers = purchasePartyLedgers.Except(purchasePartyLedgersAvailables).ToList();
                var invalidTaxLedgers = taxLedgers.Except(taxLedgersAvailables).ToList();
                var invalidExpenseLedgers = expenseLedgers.Except(expenseLedgersAvailables).ToList();

                bool returnStatus = true;

                // Rows here are bounded by the grid's RowCount and stop at the first blank row,
                // like the row checks above.
                var rowCount = purchaseSpreadSheet.ActiveGrid.RowCount;
                var columnNumbe = purchaseSpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();

                for (int i = this.actualDataStartRow; i <= rowCount; i++)
                {
                    if (purchaseSpreadSheet.ActiveSheet.Range[i, 1, i, columnNumbe].IsBlank)
                    {
                        break;
                    }

                    string partyName = purchaseSpreadSheet.ActiveSheet.Range[i, supplierNameColumnIndex].DisplayText;

                    // The original spelling is stored so the creation form uses the sheet's name.
                    // Each matching row adds it again, hence the Distinct in the caller.
                    if (!string.IsNullOrWhiteSpace(partyName) && invalidPurchasePartyNameLedgers.Contains(partyName.ToUpper()))
                    {
                        invalidInputPurchasePartyNameLedgers.Add(partyName);
                        purchaseSpreadSheet.ActiveSheet.Range[i, supplierNameColumnIndex].AddComment().Text = "Ledger does not exists in Zoho.";
                        purchaseSpreadSheet.ActiveGrid.InvalidateCell(i, supplierNameColumnIndex);

                        returnStatus = false;
                    }
                }

                // j is zero-based over the header cells. Each header is upper-cased to match the
                // upper-cased lists.
                for (int j = 0; j < columnNumbe; j++)
                {
                    string columnName = purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[j].DisplayText.ToUpper();

                    // The three blocks are independent. A header found in more than one invalid
                    // list is recorded in each list that contains it.
                    if (invalidPurchaseLedgers.Contains(columnName))
                    {
                        // rule: check invalid ledger has value, if any record has value then ledger should be marked as invalid.

                        bool found = false;

                        foreach (DataRow dr in this.ResultDataTable.Rows)
                        {
                            // A missing ledger only counts if some row has a non-zero value in its
                            // column. For example, rows holding "", "0" and "0.00" are ignored,
                            // while "250" or non-numeric text counts. decimal equality treats 0.00
                            // as zero. The lookup uses the upper-cased header name, and a name the
                            // table cannot resolve throws, which the catch below logs and
                            // rethrows.
                            if(dr[columnName] != null && !string.IsNullOrWhiteSpace(dr[columnName].ToString()))
                            {
                                if (decimal.TryParse(dr[columnName].ToString(), out decimal ledgerValue))
                                {
                                    decimal zeroValue = 0;
                                    // Check decimal value.
                                    if (zeroValue.Equals(ledgerValue))
                                    {
                                        continue;
                                    }
                                }

                                found = true;
                                break;
                            }
                        }

                        if (found)
                        {
                            // The name is stored upper-cased, as read from the header.
                            invalidInputPurchaseLedgers.Add(columnName);
                            purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[j].AddComment().Text = "Ledger does not exists in Zoho.";
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(1, j);

                            returnStatus = false;
                        }
                    }

                    if (invalidExpenseLedgers.Contains(columnName))
                    {
                        // rule: check invalid ledger has value, if any record has value then ledger should be marked as invalid.
                        bool found = false;

                        foreach (DataRow dr in this.ResultDataTable.Rows)
                        {
                            if(dr[columnName] != null && !string.IsNullOrWhiteSpace(dr[columnName].ToString()))
                            {
                                if (decimal.TryParse(dr[columnName].ToString(), out decimal ledgerValue))
                                {
                                    decimal zeroValue = 0;
                                    // Check decimal value.
                                    if (zeroValue.Equals(ledgerValue))
                                    {
                                        continue;
                                    }
                                }

                                found = true;
                                break;
                            }
                        }

                        if (found)
                        {
                            // Expense names follow the same rule as purchase names and are stored
                            // upper-cased.
                            invalidInputExpenseLedgers.Add(columnName);
                            purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[j].AddComment().Text = "Ledger does not exists in Zoho.";
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(1, j);

                            returnStatus = false;
                        }
                    }

                    if (invalidTaxLedgers.Contains(columnName))
                    {
                        // rule: check invalid ledger has value, if any record has value then ledger should be marked as invalid.
                        bool found = false;

                        foreach (DataRow dr in this.ResultDataTable.Rows)
                        {
                            if (dr[columnName] != null && !string.IsNullOrWhiteSpace(dr[columnName].ToString()))
                            {
                                // check for decimal
                                if (decimal.TryParse(dr[columnName].ToString(), out decimal ledgerValue))
                                {
                                    // Check decimal value.
                                    decimal zeroValue = 0;
                                    if (zeroValue.Equals(ledgerValue))
                                    {
                                        continue;
                                    }
                                }

                                found = true;
                                break;
                            }
                        }

                        if (found)
                        {
                            // Tax names are stored upper-cased and are later created under
                            // other_current_liability.
                            invalidInputTaxLedgers.Add(columnName);
                            purchaseSpreadSheet.ActiveSheet.Rows[1].Columns[j].AddComment().Text = "Ledger does not exists in Zoho.";
                            purchaseSpreadSheet.ActiveGrid.InvalidateCell(1, j);

                            returnStatus = false;
                        }
                    }
                }

                // False when any supplier row or any used ledger column was flagged. The caller
                // then replaces errorMessage with the generic text.
                return returnStatus;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while validating input ledgers. Exception: " + ExceptionUtility.GetExceptionDetail(ex));

                throw;
            }
        }

        #endregion
    }
}
