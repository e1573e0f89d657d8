/*
 * Builds a Tally purchase-voucher XML request for each grid row and prepares the ledger data and
 * validation that the upload depends on. GetPurchaseRequest loads two embedded templates and fills
 * the base one from the row, the matching supplier ledger and the company master. It then appends
 * one copy of the ledger-entry fragment per nonzero ledger column. Upload accepts only PURCHASE
 * rows, sends the request through uiHelper, and records any failure on the row itself. Ledger
 * lists are cached in ledgersMap under string keys that the populate, clear and lookup methods
 * share. PopulateResultDataTableAndValidateData saves the sheet to a CSV, rebuilds the
 * pre-processors, and validates schema and data before anything is uploaded.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using PreProcessorLoader;
using PreProcessorLoader.Interface;
using PreProcessorUploader;
using PreProcessorUploader.Interface;
using PreProcessorUploader.Validator;
using PreProcessorUploader.Validator.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Spreadsheet;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using Utility;
using Utility.ExceptionHelper;
using Utility.Interface;
using BusinessLayer;

namespace JaldeTix
{
    public partial class PurchaseForm : Form
    {

        /// <summary>
        /// GET Purchase Request.
        /// </summary>
        private string GetPurchaseRequest(DataRow row)
        {
            try
            {
                // The base voucher template and the per-ledger fragment are both embedded
                // resources; if a resource name does not match, GetManifestResourceStream returns
                // null and the StreamReader constructor throws.
                var assembly = Assembly.GetExecutingAssembly();
                var resourceStream = new StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.Purchase.xml"));
                var resourceStreamLedger = new StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicPurchase.xml"));

                string request = string.Empty;
                string repeatedRequest = string.Empty;
                // The using blocks dispose each reader once its whole text has been read.
                using (resourceStream)
                    request += resourceStream.ReadToEnd();
                using (resourceStreamLedger)
                    repeatedRequest += resourceStreamLedger.ReadToEnd();

                List<string> ledgerColumns = new List<string>();

                // Ledger columns must sit in one contiguous block right after Narration. The loop
                // takes purchase + expense/income + duties + 1 columns; with Narration at ordinal
                // 5 and counts 2, 1 and 2, it reads ordinals 6 through 11, six columns in all.
                int narrationPosition = row.Table.Columns["Narration"].Ordinal;
                int purchaseLedgersCount = this.PreProcessorLoader.GetInputLedgers()["Purchase"].Count();
                int expenseIncomesLedgersCount = this.PreProcessorLoader.GetInputLedgers()["Expenses / Income"].Count();
                int dutiesAndTaxesLedgersCount = this.PreProcessorLoader.GetInputLedgers()["Duties and Taxes"].Count();
                // The bound is inclusive. An ordinal past the table's last column makes the column
                // indexer throw, and that fails the whole row.
                for (int index = narrationPosition + 1; index <= (narrationPosition + purchaseLedgersCount + expenseIncomesLedgersCount + dutiesAndTaxesLedgersCount + 1); index++)
                {
                    ledgerColumns.Add(row.Table.Columns[index].ColumnName);
                }

                string companyName = row["CompanyName"].ToString();

                request = request.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(companyName));
                // The date is written as yyyyMMdd. An empty or unparsable Invoice_Date throws
                // here, which fails the row.
                request = request.Replace("@InvoiceDate", Convert.ToDateTime(row["Invoice_Date"]).ToString("yyyyMMdd"));
                request = request.Replace("@InvoiceNumber", stringUtility.HandleSpecialCharacterForRequest(row["Invoice_Number"].ToString()));
                request = request.Replace("@SupplierName", stringUtility.HandleSpecialCharacterForRequest(row["Supplier_Name"].ToString()));
                // TryParse leaves the value at 0 on failure, so a blank or non-numeric Total is
                // sent as 0 and not rejected.
                decimal supplierInvoiceAmount = default;
                if (row["Total"] != null && !String.IsNullOrWhiteSpace(row["Total"].ToString()) && decimal.TryParse(row["Total"].ToString(), out supplierInvoiceAmount))
                {
                    // Rounds to two decimals with halves away from zero, so 10.005 becomes 10.01
                    // and -10.005 becomes -10.01.
                    supplierInvoiceAmount = Decimal.Round(supplierInvoiceAmount, 2, MidpointRounding.AwayFromZero);
                }

                // The supplier amount keeps its sign, while the ledger-entry amounts below are
                // negated.
                request = request.Replace("@SupplierCreditAmount", stringUtility.HandleSpecialCharacterForRequest(supplierInvoiceAmount.ToString()));
                request = request.Replace("@Narration", stringUtility.HandleSpecialCharacterForRequest(row["Narration"].ToString()));
                request = request.Replace("@VoucherType", stringUtility.HandleSpecialCharacterForRequest(row["Voucher_Type"].ToString()));

                /**Purchase Config */
                string supplierName = row["Supplier_Name"].ToString();
                // The lookup is case-insensitive against the cached party ledgers, so
                // PopulateRequiredLedgers or SetGstInToSupplierNameMap must already have filled
                // that key.
                Ledger supplier = GetPurchaseLedgerByName(supplierName);
                if (supplier == null)
                {
                    // This exception is logged and rethrown by the catch below; Upload then marks
                    // the row Failed with this text.
                    throw new Exception("Invalid Supplier Name.");
                }

                // Each non-null address part is escaped and joined with commas, so "A" and "B"
                // give "A,B". An empty, non-null part still adds its comma.
                StringBuilder supplierAddressComposer = new StringBuilder();
                supplierAddressComposer.Append(supplier.Address1 != null ? stringUtility.HandleSpecialCharacterForRequest(supplier.Address1) : String.Empty);
                supplierAddressComposer.Append(supplier.Address2 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(supplier.Address2) : String.Empty);
                supplierAddressComposer.Append(supplier.Address3 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(supplier.Address3) : String.Empty);
                supplierAddressComposer.Append(supplier.Address4 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(supplier.Address4) : String.Empty);
                supplierAddressComposer.Append(supplier.Address5 != null ? "," + stringUtility.HandleSpecialCharacterForRequest(supplier.Address5) : String.Empty);
                // TrimEnd removes the commas left at the end by empty trailing parts.
                string supplierAddress = supplierAddressComposer.ToString().TrimEnd(',');
                string supplierAddress1 = String.Empty;
                string supplierState = supplier.State;
                string supplierGstInNo = supplier.PartyGSTIN;
                // A blank Place_of_Supply falls back to the supplier ledger's state.
                string placeOfSupply = row["Place_of_Supply"].ToString();
                if (String.IsNullOrWhiteSpace(placeOfSupply))
                {
                    placeOfSupply = supplierState;
                }

                // A GSTIN given in the input file overrides the one stored on the supplier ledger.
                string supplierGstInNoFromInputFile = row["Supplier_GSTIN"].ToString();
                if (!String.IsNullOrWhiteSpace(supplierGstInNoFromInputFile))
                {
                    supplierGstInNo = supplierGstInNoFromInputFile;
                }

                // @SupplierAddress1 must be replaced before @SupplierAddress. Otherwise the
                // shorter placeholder would match the start of the longer one and leave a stray
                // "1" behind.
                request = request.Replace("@SupplierAddress1", stringUtility.HandleSpecialCharacterForRequest(supplierAddress1));
                // Not escaped again here, because each part was already escaped while the address
                // was composed.
                request = request.Replace("@SupplierAddress", supplierAddress);
                request = request.Replace("@SupplierState", stringUtility.HandleSpecialCharacterForRequest(supplierState));
                request = request.Replace("@SupplierGSTIN", stringUtility.HandleSpecialCharacterForRequest(supplierGstInNo));
                request = request.Replace("@PlaceOfSupply", stringUtility.HandleSpecialCharacterForRequest(placeOfSupply));

                CompanyMaster companyMaster = GetCompanyMaster(companyName);
                // The numbered buyer placeholders are cleared first for the same prefix reason,
                // before @BuyerAddress is replaced.
                request = request.Replace("@BuyerAddress1", string.Empty);
                request = request.Replace("@BuyerAddress2", string.Empty);
                request = request.Replace("@BuyerAddress3", string.Empty);
                request = request.Replace("@BuyerAddress4", string.Empty);
                request = request.Replace("@BuyerAddress", stringUtility.HandleSpecialCharacterForRequest(companyMaster.Address));

                // A state containing "Not Applicable" is blanked on the companyMaster object
                // itself, so both BuyerState and CompanyState are sent empty.
                if (!String.IsNullOrWhiteSpace(companyMaster.StateName) && companyMaster.StateName.Contains("Not Applicable"))
                {
                    companyMaster.StateName = String.Empty;
                }
                request = request.Replace("@BuyerState", stringUtility.HandleSpecialCharacterForRequest(companyMaster.StateName));
                request = request.Replace("@BuyerEmail", stringUtility.HandleSpecialCharacterForRequest(companyMaster.EMailAddress));
                request = request.Replace("@CompanyGSTIN", stringUtility.HandleSpecialCharacterForRequest(companyMaster.GSTRegistrationNumber));
                request = request.Replace("@CompanyState", stringUtility.HandleSpecialCharacterForRequest(companyMaster.StateName));

                // Blank cells are skipped. A cell that parses as zero is skipped too. Non-numeric
                // text is not skipped; it reaches Convert.ToDecimal below, which throws.
                foreach (string ledgerColumn in ledgerColumns)
                {
                    if (!String.IsNullOrWhiteSpace(row[ledgerColumn].ToString()))
                    {
                        decimal totalAmount;
                        if (decimal.TryParse(row[ledgerColumn].ToString(), out totalAmount))
                        {
                            var zeroAmount = decimal.Zero;
                            if (zeroAmount.Equals(totalAmount))
                            {
                                continue;
                            }
                        }
                        // The template must contain </LEDGERENTRIES.LIST>. Each fragment goes
                        // right after the last closing tag, so fragments are added in column order
                        // after the existing entries.
                        var positionToInsertDynamicRequest = request.LastIndexOf("</LEDGERENTRIES.LIST>") + "</LEDGERENTRIES.LIST>".Length;

                        request = request.Insert(positionToInsertDynamicRequest, repeatedRequest);
                        // Replace substitutes every occurrence, but earlier fragments have already
                        // lost their placeholders, so only the newly inserted fragment is filled.
                        // The column name itself becomes the ledger name.
                        request = request.Replace("@PurchaseLedgerName", stringUtility.HandleSpecialCharacterForRequest(ledgerColumn));
                        decimal amount = Convert.ToDecimal(row[ledgerColumn]);
                        // The amount is rounded and then negated, so 1234.565 becomes 1234.57 and
                        // is sent as -1234.57.
                        amount = Decimal.Round(amount, 2, MidpointRounding.AwayFromZero);
                        amount = decimal.MinusOne * amount;
                        request = request.Replace("@PurchaseAmount", amount.ToString());
                    }
                }

                return request;
            }
            catch (Exception ex)
            {
                // The error is logged with its details and rethrown unchanged, so the caller
                // decides how the row fails.
                string exceptionMessage = "Exception while getting purchase data. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                throw;
            }
        }

        /// <summary>
        /// Get purchase party ledger by ledger name.
        /// If there is no ledger available for the given name then NULL is returned.
        /// </summary>
        private Ledger GetPurchaseLedgerByName(string name)
        {
            try
            {
                // Both sides are lowered before comparing. When names repeat, the first match
                // wins, and null is returned when none match.
                return ledgersMap["PurchasePartyNameLedgers"].FirstOrDefault(p => name.ToLower().Equals(p.Name.ToLower()));
            }
            catch (Exception ex)
            {
                // Any lookup failure, such as a missing cache key, is logged and rethrown.
                string exceptionMessage = "Exception while getting purchase ledger for name. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                throw;
            }
        }

        /// <summary>
        /// Turns one row into a request and sends it. Every exception is caught and stored on the
        /// row, so a caller looping over rows continues past failures.
        /// </summary>
        private void Upload(DataRow row)
        {
            try
            {
                string transactionType = row["TransactionType"].ToString();
                if (String.IsNullOrWhiteSpace(transactionType))
                {
                    throw new Exception("Invalid Transaction Type. It is null, empty or whitespace.");
                }

                string uploadRequest = string.Empty;
                // The comparison is case-insensitive; every type other than PURCHASE is rejected.
                if (transactionType.ToUpper() == "PURCHASE")
                {
                    uploadRequest = GetPurchaseRequest(row);
                }
                else
                {
                    throw new Exception("Invalid Transaction Type.");
                }

                // A blank request is not sent, and the row is left unchanged.
                if (!string.IsNullOrWhiteSpace(uploadRequest))
                {
                    uiHelper.SendRequest(row, uploadRequest);
                }
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while uploading the data into tally. Exception: " + ExceptionUtility.GetExceptionDetail(ex);

                // The full exception detail goes into StatusComments and the row's Status becomes
                // "Failed".
                row["StatusComments"] = errorMessage;
                row["Status"] = "Failed";
                _logger.Error(errorMessage);
            }
        }

        /// <summary>
        /// By default a generic support message is shown; the given text appears only when
        /// showDetailException is true.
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
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        /// <summary>
        /// Removes the cached ledger lists so the next PopulateRequiredLedgers call fetches them
        /// again. The keys must match those used when populating.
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
        /// Only missing keys are fetched through LedgerBL, so repeated calls reuse the cache; call
        /// ClearRequiredLedgers first to refresh.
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
                if (!ledgersMap.ContainsKey("ExpenseLedgers"))
                {
                    ledgersMap["ExpenseLedgers"] = ledgerBL.GetAllExpenseLedgers();
                }
                if (!ledgersMap.ContainsKey("PurchaseRoundingOffLedgers"))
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
        /// Rebuilds both supplier lookup maps from scratch out of the cached party ledgers,
        /// fetching them first if they are absent.
        /// </summary>
        private void SetGstInToSupplierNameMap()
        {
            try
            {
                SupplierNameToGSTINMap.Clear();
                GSTINToSupplierMap.Clear();
                ILedgerBL ledgerBL = new LedgerBL();
                if (!ledgersMap.ContainsKey("PurchasePartyNameLedgers"))
                {
                    ledgersMap["PurchasePartyNameLedgers"] = ledgerBL.GetPurchaseLedgerForPartyName();
                }

                if (ledgersMap != null && ledgersMap.ContainsKey("PurchasePartyNameLedgers") && ledgersMap["PurchasePartyNameLedgers"] != null)
                {
                    foreach (Ledger ledger in ledgersMap["PurchasePartyNameLedgers"])
                    {
                        // Ledgers lacking a name or GSTIN are left out of both maps. When names or
                        // GSTINs repeat, the later ledger overwrites the earlier one.
                        if (!string.IsNullOrWhiteSpace(ledger.PartyGSTIN) && !string.IsNullOrWhiteSpace(ledger.Name))
                        {
                            SupplierNameToGSTINMap[ledger.Name] = ledger;
                            GSTINToSupplierMap[ledger.PartyGSTIN] = ledger;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception whlie setting Supplier Name to GSTIN Map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns true only when schema and data validation both pass. False means an error dialog
        /// was shown or the ledger-creation form was opened. showSuccessPopUp also enables value
        /// trimming and the success message.
        /// </summary>
        private bool PopulateResultDataTableAndValidateData(bool showSuccessPopUp)
        {
            try
            {
                ResetRowAndColumnValidationIndex();
                SaveTemplateFile();
                // The invalid-ledger lists are emptied so that this run's validation reports only
                // the current sheet.
                invalidInputPurchasePartyNameLedgers.Clear();
                invalidInputPurchaseLedgers.Clear();
                invalidInputTaxLedgers.Clear();
                invalidInputExpenseLedgers.Clear();
                invalidInputRoundingOffLedgers.Clear();
                SetInputPurchaseLedgers();
                SetInputTaxLedgers();
                SetInputExpenseLedgers();
                // These ledger setters run before SetPreProcessors, which hands inputLedgers to
                // the new loader.
                SetInputRoundingOffLedgers();
                string inputFolder = Path.Combine(AppDataFolder, "Input");
                // Names the file from the current time down to the second, so two saves within the
                // same second target the same file.
                string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                inputFolder = Path.Combine(inputFolder, fileName);
                SaveInputFile(inputFolder);
                // FilePath is set before SetPreProcessors builds the loader and uploader from
                // EntityMetadata.
                EntityMetadata.FilePath = inputFolder;
                SetPreProcessors();
                ResultDataTable = this.PreProcessorLoader.CreateTableSchema();
                string validationResult = String.Empty;
                // A schema failure shows the loader's detailed message and stops before any data
                // is read.
                if (!this.PreProcessorLoader.ValidateInput(ResultDataTable, out validationResult))
                {
                    ShowErrorMessage(validationResult, true);
                    return false;
                }

                if (showSuccessPopUp)
                {
                    TrimColumnValues("Supplier_Name");
                    TrimColumnValues("Invoice_Number");
                    // Save again and rebuild the table from that file, because the loader keeps
                    // the rows it read when the table was first built.
                    SaveInputFile(inputFolder);
                    ResultDataTable = this.PreProcessorLoader.CreateTableSchema();
                }

                // Fills the schema-built table from the saved CSV; the summary and the validation
                // below both use this data.
                this.PreProcessorLoader.ReadData(ResultDataTable, inputFolder);
                PopulateSummary();
                // Old cell comments are cleared and the grid repainted before the data is
                // validated again.
                purchaseSpreadSheet.ActiveSheet.Comments.Clear();
                purchaseSpreadSheet.ActiveGrid.Invalidate();
                string errorMessages;
                if (!ValidateInputDataAndSetError(out errorMessages))
                {
                    // Ledger creation is offered only when at least one of these four lists is
                    // non-empty. Otherwise the validation errors are shown instead.
                    if ((invalidInputPurchasePartyNameLedgers != null && invalidInputPurchasePartyNameLedgers.Count() > 0)
                        || (invalidInputPurchaseLedgers != null && invalidInputPurchaseLedgers.Count() > 0)
                    || (invalidInputExpenseLedgers != null && invalidInputExpenseLedgers.Count() > 0)
                    || (invalidInputTaxLedgers != null && invalidInputTaxLedgers.Count() > 0)
                    )
                    {
                        // Supplier names are deduplicated so that the count in the prompt and the
                        // creation list hold each name once.
                        invalidInputPurchasePartyNameLedgers = invalidInputPurchasePartyNameLedgers.Distinct().ToList();
                        if (MessageBox.Show(string.Format("{0} supplier(s) name, {1} purchase ledgers, {2} tax ledgers and {3} expense ledgers are not available in Tally. Do you want to create it?", invalidInputPurchasePartyNameLedgers.Count, invalidInputPurchaseLedgers.Count, invalidInputTaxLedgers.Count, invalidInputExpenseLedgers.Count), "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            var GstInFromSheet = PopulateSupplierGstInMapFromSheet();
                            // Each new supplier is created under Sundry Creditors, with its GSTIN
                            // taken from the sheet when one is known and empty otherwise.
                            List<LedgerCreation> ledgerCreations = invalidInputPurchasePartyNameLedgers.Select(l => new LedgerCreation() { Name = l, Parent = "Sundry Creditors", PartyGSTIN = GstInFromSheet != null && GstInFromSheet.ContainsKey(l) ? GstInFromSheet[l] : string.Empty }).ToList();

                            // Purchase, expense and tax ledgers are appended with their own parent
                            // groups.
                            ledgerCreations = ledgerCreations.Union(invalidInputPurchaseLedgers.Select(l => new LedgerCreation() { Name = l, Parent = "Purchase Accounts" })).ToList();
                            ledgerCreations = ledgerCreations.Union(invalidInputExpenseLedgers.Select(l => new LedgerCreation() { Name = l, Parent = "Direct Expenses" })).ToList();
                            ledgerCreations = ledgerCreations.Union(invalidInputTaxLedgers.Select(l => new LedgerCreation() { Name = l, Parent = "Duties & Taxes" })).ToList();

                            // The form is shown without waiting for it to close, and creation
                            // results come back through NewLedgerCreated. This method therefore
                            // returns false at once.
                            Form createPurchasePartyNameLedgersForm = new CreateNewLedgerForm(uiHelper, EntityMetadata, ledgerCreations);
                            ((CreateNewLedgerForm)createPurchasePartyNameLedgersForm).NewLedgerCreated += new EventHandler(CreatePurchasePartyNameLedgersForm_NewLedgerCreated);
                            createPurchasePartyNameLedgersForm.Show();
                            return false;
                        }
                    }
                    // Reached when the user declines creation or no ledgers are missing.
                    ShowErrorMessage(errorMessages, true);
                    return false;
                }

                if (showSuccessPopUp)
                {
                    ShowSuccessMessage("Verification process is completed successfully. No Error found.");
                }

                return true;
            }
            catch (BlankColumnNameException bcn)
            {
                // Each specific exception is logged with its own message and rethrown; these
                // catches must stay ahead of the general one.
                String exceptionMessage = "Blank column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(bcn);
                _logger.Error(exceptionMessage);
                throw;
            }
            catch (DuplicateColumnException dce)
            {
                String exceptionMessage = "Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(dce);
                _logger.Error(exceptionMessage);
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating the result datatable. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// This function sets the purchase pre-processors.
        /// </summary>
        private void SetPreProcessors()
        {
            // A fresh loader, uploader and validator replace the previous ones on each call, so
            // they always pick up the current EntityMetadata and inputLedgers.
            try
            {
                PreProcessorLoader = new PurchasePreProcessorLoader(EntityMetadata, inputLedgers);
                PreProcessorUploader = new PurchasePreProcessorUploader(EntityMetadata);
                Validator = new PurchaseValidator();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting pre processors. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
