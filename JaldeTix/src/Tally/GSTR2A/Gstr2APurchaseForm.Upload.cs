/*
 * Turns sheet rows into Tally purchase-voucher XML and sends them, and first checks the sheet data
 * against the ledgers known to Tally. PopulateResultDataTableAndValidateData saves the sheet to a
 * timestamped CSV, builds the loader, uploader and validator, reads the rows into ResultDataTable
 * and validates them, offering to create any missing ledgers. Upload picks a request builder from
 * each row's TransactionType, and GetPurchaseRequest fills embedded XML templates from the row,
 * the supplier ledger and the company master. ledgersMap is a shared cache filled by
 * PopulateRequiredLedgers and emptied by ClearRequiredLedgers, so it must be filled before any
 * supplier lookup.
 */
namespace JaldeTix.Tally.GSTR2A
{
    using BusinessEntity;
    using BusinessLayer;
    using DeviceManagerUtility;
    using JaldeTix.Helper.Interface;
    using ExcelDataUtility;
    using PreProcessorLoader;
    using PreProcessorLoader.Interface;
    using PreProcessorUploader;
    using PreProcessorUploader.Interface;
    using PreProcessorUploader.Validator;
    using PreProcessorUploader.Validator.Interface;
    using Syncfusion.Data.Extensions;
    using Syncfusion.Windows.Forms.Spreadsheet;
    using Syncfusion.Windows.Forms.Spreadsheet.Helpers;
    using Syncfusion.XlsIO;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Windows.Forms;
    using TallyServiceLayer;
    using global::Utility;
    using global::Utility.ExceptionHelper;
    using global::Utility.Interface;

    public partial class Gstr2APurchaseForm : Form
    {
        /// <summary>
        /// Builds one purchase voucher by filling the @ tokens in Purchase.xml, then appending one
        /// filled copy of DynamicPurchase.xml for each amount column that is not blank or zero.
        /// Throws when the supplier is not among the cached party ledgers. Every exception is
        /// logged and rethrown so that Upload can record it on the row.
        /// </summary>
        private string GetPurchaseRequest(DataRow row)
        {
            try
            {

                var assembly = Assembly.GetExecutingAssembly();
                var resourceName = "JaldeTix.XmlRequestTemplate.Purchase.xml";
                var resourceName2 = "JaldeTix.XmlRequestTemplate.DynamicPurchase.xml";

                var request = string.Empty;

                // Both templates are embedded resources, so these names must match the embedded
                // resource paths in the executing assembly.
                using (var reader = new StreamReader(assembly.GetManifestResourceStream(resourceName)))
                {
                    request = reader.ReadToEnd();
                }

                var purchaseLedgerRequest = string.Empty;

                using (var reader = new StreamReader(assembly.GetManifestResourceStream(resourceName2)))
                {
                    purchaseLedgerRequest = reader.ReadToEnd();
                }

                List<string> purchaseLedgers = new List<string>();

                // The Narration and Total columns must both exist, because the amount columns are
                // found by their ordinals.
                var narrationIndex = row.Table.Columns["Narration"].Ordinal;

                // Column layout rule: the ledger amount columns are those between Narration and
                // Total, the ones verify adds up: purchase, expense/income, duties and taxes, then
                // round off. Example: Narration at ordinal 10 and Total at 18 reads ordinals 11 to
                // 17.
                for (int i = narrationIndex + 1; i < row.Table.Columns["Total"].Ordinal; i++)
                {
                    purchaseLedgers.Add(row.Table.Columns[i].ColumnName);
                }

                var companyName = row["CompanyName"].ToString();

                // String.Replace swaps every occurrence of a token, so each token is filled once
                // for the whole template.
                request = request.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(companyName));
                // Invoice_Date must be convertible by Convert.ToDateTime, and it is written in the
                // compact yyyyMMdd form.
                request = request.Replace("@InvoiceDate", Convert.ToDateTime(row["Invoice_Date"]).ToString("yyyyMMdd"));
                request = request.Replace("@InvoiceNumber", stringUtility.HandleSpecialCharacterForRequest(row["Invoice_Number"].ToString()));
                request = request.Replace("@SupplierName", stringUtility.HandleSpecialCharacterForRequest(row["Supplier_Name"].ToString()));

                var supplierCreditAmount = 0.0M;

                // When Total is blank or not a number, the credit amount stays 0, because TryParse
                // writes 0 on failure. A parsed value is rounded to 2 places away from zero, so
                // 10.125 becomes 10.13 and -10.125 becomes -10.13.
                if (row["Total"] != null && !string.IsNullOrWhiteSpace(row["Total"].ToString()) && decimal.TryParse(row["Total"].ToString(), out supplierCreditAmount))
                {
                    supplierCreditAmount = Decimal.Round(supplierCreditAmount, 2, MidpointRounding.AwayFromZero);
                }

                request = request.Replace("@SupplierCreditAmount", stringUtility.HandleSpecialCharacterForRequest(supplierCreditAmount.ToString()));
                request = request.Replace("@Narration", stringUtility.HandleSpecialCharacterForRequest(row["Narration"].ToString()));
                request = request.Replace("@VoucherType", stringUtility.HandleSpecialCharacterForRequest(row["Voucher_Type"].ToString()));

                var supplierName = row["Supplier_Name"].ToString();

                // The match ignores case and needs PopulateRequiredLedgers to have run first. A
                // name that matches nothing returns null, which is rejected below.
                var ledger = GetPurchaseLedgerByName(supplierName);

                if (ledger == null)
                {
                    throw new Exception("Invalid Supplier Name.");
                }

                //Supplier
                StringBuilder supplierAddress = new StringBuilder();
                // Null address parts are skipped. Every part after the first is prefixed with a
                // comma, so Address1 "A" and Address2 "B" give "A,B". Each part is escaped here,
                // which is why the joined value is not escaped again when it is put into the
                // request.
                supplierAddress.Append(ledger.Address1 != null ? stringUtility.HandleSpecialCharacterForRequest(ledger.Address1) : string.Empty);
                supplierAddress.Append(ledger.Address2 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(ledger.Address2) : string.Empty);
                supplierAddress.Append(ledger.Address3 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(ledger.Address3) : string.Empty);
                supplierAddress.Append(ledger.Address4 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(ledger.Address4) : string.Empty);
                supplierAddress.Append(ledger.Address5 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(ledger.Address5) : string.Empty);

                //remove last comma
                var suppAddress = supplierAddress.ToString().TrimEnd(',');
                // Always empty, so the @SupplierAddress1 token is cleared.
                var supplierAddress1 = string.Empty;
                var supplierState = ledger.State;
                var supplierGstin = ledger.PartyGSTIN;
                var placeOfSupply = row["Place_of_Supply"].ToString();

                // A blank Place_of_Supply in the sheet falls back to the state stored on the
                // supplier ledger.
                if (string.IsNullOrWhiteSpace(placeOfSupply))
                {
                    placeOfSupply = supplierState;
                }

                var supplierGstInSheet = row["Supplier_GSTIN"].ToString();

                // A GSTIN entered in the sheet takes priority over the one stored on the ledger.
                if (!string.IsNullOrWhiteSpace(supplierGstInSheet))
                {
                    supplierGstin = supplierGstInSheet;
                }

                // @SupplierAddress1 must be replaced before @SupplierAddress. @SupplierAddress is
                // a prefix of the longer token, so replacing it first would leave a stray "1" in
                // the XML.
                request = request.Replace("@SupplierAddress1", stringUtility.HandleSpecialCharacterForRequest(supplierAddress1));
                request = request.Replace("@SupplierAddress", suppAddress);
                request = request.Replace("@SupplierState", stringUtility.HandleSpecialCharacterForRequest(supplierState));
                request = request.Replace("@SupplierGSTIN", stringUtility.HandleSpecialCharacterForRequest(supplierGstin));
                request = request.Replace("@PlaceOfSupply", stringUtility.HandleSpecialCharacterForRequest(placeOfSupply));

                // Buyer fields come from the company master for the row's CompanyName.
                var companyMaster = GetCompanyMaster(companyName);

                //Buyer/Company 
                request = request.Replace("@BuyerAddress1", string.Empty);
                request = request.Replace("@BuyerAddress2", string.Empty);
                request = request.Replace("@BuyerAddress3", string.Empty);
                request = request.Replace("@BuyerAddress4", string.Empty);
                // Replaced only after @BuyerAddress1 to @BuyerAddress4 are cleared, because
                // @BuyerAddress is a prefix of each of them.
                request = request.Replace("@BuyerAddress", stringUtility.HandleSpecialCharacterForRequest(companyMaster.Address));

                // A state name containing "Not Applicable" is blanked on the object itself, so
                // both @BuyerState and @CompanyState get the empty value.
                if (!string.IsNullOrWhiteSpace(companyMaster.StateName) && companyMaster.StateName.Contains("Not Applicable"))
                {
                    companyMaster.StateName = string.Empty;
                }

                request = request.Replace("@BuyerState", stringUtility.HandleSpecialCharacterForRequest(companyMaster.StateName));
                request = request.Replace("@BuyerEmail", stringUtility.HandleSpecialCharacterForRequest(companyMaster.EMailAddress));
                request = request.Replace("@CompanyGSTIN", stringUtility.HandleSpecialCharacterForRequest(companyMaster.GSTRegistrationNumber));
                request = request.Replace("@CompanyState", stringUtility.HandleSpecialCharacterForRequest(companyMaster.StateName));

                foreach (var pl in purchaseLedgers)
                {
                    // Blank cells and cells that parse to zero add no ledger entry. A non-blank
                    // cell that is not numeric still goes on, and Convert.ToDecimal below then
                    // throws.
                    if (!string.IsNullOrWhiteSpace(row[pl].ToString()))
                    {
                        var value = 0.0M;

                        if (decimal.TryParse(row[pl].ToString(), out value))
                        {
                            if (decimal.Zero.Equals(value))
                            {
                                continue;
                            }
                        }

                        var pattern = purchaseLedgerRequest;

                        // Each new entry goes right after the last closing LEDGERENTRIES.LIST tag,
                        // so entries keep column order. The template must already contain that
                        // tag.
                        int index = request.LastIndexOf("</LEDGERENTRIES.LIST>") + "</LEDGERENTRIES.LIST>".Length;
                        request = request.Insert(index, pattern);
                        // Only the copy just inserted still holds @PurchaseLedgerName and
                        // @PurchaseAmount, because earlier copies were filled in their own passes.
                        // This lets a plain Replace fill the new copy alone.
                        request = request.Replace("@PurchaseLedgerName", stringUtility.HandleSpecialCharacterForRequest(pl));

                        var purchaseAmount = Convert.ToDecimal(row[pl]);
                        purchaseAmount = Decimal.Round(purchaseAmount, 2, MidpointRounding.AwayFromZero);
                        // Ledger amounts are rounded and then negated, opposite in sign to the
                        // supplier credit amount. For example, 1000.005 becomes 1000.01 and then
                        // -1000.01.
                        purchaseAmount = purchaseAmount * -1;

                        request = request.Replace("@PurchaseAmount", purchaseAmount.ToString());
                    }
                }                

                return request;
            }
            catch (Exception ex)
            {
                var message = "Exception while getting purchase data. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                throw;
            }
        }

        /// <summary>
        /// Compares lower-cased names against the cached PurchasePartyNameLedgers and returns the
        /// first match, or null. A missing cache key or a null name throws, and the exception is
        /// logged and rethrown.
        /// </summary>
        private Ledger GetPurchaseLedgerByName(string name)
        {
            try
            {
                return ledgersMap["PurchasePartyNameLedgers"].FirstOrDefault(p => name.ToLower().Equals(p.Name.ToLower()));
            }
            catch (Exception ex)
            {
                var message = "Exception while getting purchase ledger for name. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                throw;
            }
        }

        /// <summary>
        /// Handles one row. Only "PURCHASE", in any letter case, is accepted. Errors are not
        /// rethrown: the row gets Status "Failed" and the message in StatusComments, so a caller
        /// looping over rows can go on with the rest.
        /// </summary>
        private void Upload(DataRow row)
        {
            try
            {
                var transactionType = row["TransactionType"].ToString();

                if (string.IsNullOrWhiteSpace(transactionType))
                {
                    throw new Exception("Invalid Transaction Type. It is null, empty or whitespace.");
                }

                var request = string.Empty;

                if (transactionType.ToUpper() == "PURCHASE")
                {
                    request = GetPurchaseRequest(row);
                }
                else
                {
                    throw new Exception("Invalid Transaction Type.");
                }

                // The request and its row are passed on together, so the sender can tie the result
                // to that row.
                if (!string.IsNullOrWhiteSpace(request))
                {
                    uiHelper.SendRequest(row, request);
                }
            }
            catch (Exception ex)
            {
                var message = "Exception while uploading the data into tally. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                row["StatusComments"] = message;
                row["Status"] = "Failed";
                _logger.Error(message);
            }
        }

        /// <summary>
        /// With showDetailException false, the given message is ignored and a generic support text
        /// is shown instead.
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
            catch (Exception ex)
            {
                _logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }       

        /// <summary>
        /// Removing these keys forces the next PopulateRequiredLedgers call to fetch fresh lists,
        /// for example after new ledgers are created.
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
            catch (Exception ex)
            {
                _logger.Error("Exception while clearing required ledgers. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Fills only keys that are missing, so cached lists are reused until ClearRequiredLedgers
        /// removes them. The key names must match those used in ClearRequiredLedgers and
        /// GetPurchaseLedgerByName.
        /// </summary>
        private void PopulateRequiredLedgers()
        {
            try
            {
                ILedgerBL ledgerBL = new LedgerBL();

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

                if(!ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ledgersMap["ExpenseLedgers"] = ledgerBL.GetAllExpenseLedgers();
                }

                if(!ledgersMap.ContainsKey("PurchaseRoundingOffLedgers"))
                {
                    ledgersMap["PurchaseRoundingOffLedgers"] = ledgerBL.GetRoundingOffLedgerNames();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating party names. Exception " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns true only when schema and data validation both pass. It returns false after
        /// showing an error, or after opening the ledger-creation form. showSuccessPopUp marks an
        /// explicit verify, which also trims key columns and shows a success dialog.
        /// </summary>
        private bool PopulateResultDataTableAndValidateData(bool showSuccessPopUp)
        {
            try
            {
                ResetRowAndColumnValidationIndex();

                SaveTemplateFile();

                // The invalid-ledger lists are cleared first so that results from an earlier run
                // don't carry into this check.
                invalidInputPurchasePartyNameLedgers.Clear();
                invalidInputPurchaseLedgers.Clear();
                invalidInputTaxLedgers.Clear();
                invalidInputExpenseLedgers.Clear();
                invalidInputRoundingOffLedgers.Clear();

                SetInputPurchaseLedgers();

                SetInputTaxLedgers();

                SetInputExpenseLedgers();

                SetInputRoundingOffLedgers();

                // Each run writes its own timestamped CSV under the Input folder of AppDataFolder.
                // That file becomes the data source for the loader.
                var filePath = System.IO.Path.Combine(AppDataFolder, "Input");
                var name = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                filePath = System.IO.Path.Combine(filePath, name);

                SaveInputFile(filePath);

                // Set before SetPreProcessors, because the new loader and uploader are built from
                // EntityMetadata.
                EntityMetadata.FilePath = filePath;

                SetPreProcessors();

                ResultDataTable = PreProcessorLoader.CreateTableSchema();

                var exceptionMessage = string.Empty;

                // Schema-level failures, such as a wrong header layout, stop here with the
                // detailed message shown.
                if (!PreProcessorLoader.ValidateInput(ResultDataTable, out exceptionMessage))
                {
                    ShowErrorMessage(exceptionMessage, true);
                    return false;
                }

                if (showSuccessPopUp)
                {
                    TrimColumnValues("Supplier_Name");
                    TrimColumnValues("Invoice_Number");

                    // Save again and rebuild the table from that file, because the loader keeps the
                    // rows it read when the table was first built.
                    SaveInputFile(filePath);
                    ResultDataTable = PreProcessorLoader.CreateTableSchema();
                }

                PreProcessorLoader.ReadData(ResultDataTable, filePath);

                PopulateSummary();

                // Old cell comments are cleared so that only errors from this validation pass stay
                // marked on the sheet.
                purchaseSpreadSheet.ActiveSheet.Comments.Clear();
                purchaseSpreadSheet.ActiveGrid.Invalidate();

                if (!ValidateInputDataAndSetError(out exceptionMessage))
                {
                    // Because && binds tighter than ||, the first null-and-count check is one
                    // clause. Missing tax ledgers alone don't bring up this prompt, though they
                    // are added to the creation list when it does appear.
                    if (invalidInputPurchasePartyNameLedgers != null && invalidInputPurchasePartyNameLedgers.Count() > 0
                        || (invalidInputPurchaseLedgers != null && invalidInputPurchaseLedgers.Count() > 0)
                        || (invalidInputExpenseLedgers != null && invalidInputExpenseLedgers.Count() > 0))
                    {
                        // Supplier names are deduplicated here because the same supplier can
                        // appear on many rows.
                        invalidInputPurchasePartyNameLedgers = invalidInputPurchasePartyNameLedgers.Distinct().ToList();

                        if (MessageBox.Show(string.Format("{0} supplier(s) name, {1} purchase ledgers and {2} expense ledgers are not available in Tally. Do you want to create it?", invalidInputPurchasePartyNameLedgers.Count, invalidInputPurchaseLedgers.Count, invalidInputExpenseLedgers.Count), "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                        {
                            // A GSTIN from the sheet is attached to each new supplier ledger when
                            // one exists for that name. Otherwise it is left empty.
                            var supplierGstInSheetMap = PopulateSupplierGstInMapFromSheet();

                            var list = invalidInputPurchasePartyNameLedgers.Select(l => new LedgerCreation()
                            {
                                Name = l,
                                Parent = "Sundry Creditors",
                                PartyGSTIN = (supplierGstInSheetMap != null && supplierGstInSheetMap.ContainsKey(l)) ? supplierGstInSheetMap[l] : string.Empty
                            }).ToList();

                            // Each missing ledger kind is given a fixed parent group: Sundry
                            // Creditors, Purchase Accounts, Direct Expenses or Duties & Taxes.
                            list = list.Union(invalidInputPurchaseLedgers.Select(l => new LedgerCreation()
                            {
                                Name = l,
                                Parent = "Purchase Accounts"
                            }).ToList()).ToList();

                            list = list.Union(invalidInputExpenseLedgers.Select(l => new LedgerCreation()
                            {
                                Name = l,
                                Parent = "Direct Expenses"
                            }).ToList()).ToList();

                            list = list.Union(invalidInputTaxLedgers.Select(l => new LedgerCreation()
                            {
                                Name = l,
                                Parent = "Duties & Taxes"
                            }).ToList()).ToList();

                            // The form is shown non-modally and the method returns false right
                            // away. Verification has to run again once the ledgers exist, which
                            // the NewLedgerCreated handler can start.
                            var createNewLedgerForm = new CreateNewLedgerForm(uiHelper, EntityMetadata, list);
                            createNewLedgerForm.NewLedgerCreated += CreatePurchasePartyNameLedgersForm_NewLedgerCreated;
                            createNewLedgerForm.Show();

                            return false;
                        }
                    }

                    // Reached when validation fails with no missing supplier, purchase or expense
                    // ledgers, or when the user declines to create them.
                    ShowErrorMessage(exceptionMessage, true);
                    return false;
                }

                if (showSuccessPopUp)
                {
                    ShowSuccessMessage("Verification process is completed successfully. No Error found.");
                }

                return true;
            }
            catch (BlankColumnNameException ex)
            {
                // Blank and duplicate column errors are caught before the general handler so that
                // each logs its own message. All three handlers rethrow.
                var message = "Blank column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                throw;
            }
            catch (DuplicateColumnException exp)
            {
                var message = "Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(exp);
                _logger.Error(message);
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating the result datatable. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Rebuilt on every verification so that the loader picks up the current EntityMetadata,
        /// including the new CSV path, and the current inputLedgers.
        /// </summary>
        private void SetPreProcessors()
        {
            try
            {
                PreProcessorLoader = new Gstr2APurchasePreProcessorLoader(EntityMetadata, inputLedgers);
                PreProcessorUploader = new Gstr2APurchasePreProcessorUploader(EntityMetadata);
                Validator = new Gstr2APurchaseValidator();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting pre processors. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
