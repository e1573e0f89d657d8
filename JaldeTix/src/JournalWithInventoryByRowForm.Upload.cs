/*
 * Verifies and uploads the journal-with-inventory sheet shown in the form's spreadsheet control.
 * The sheet is saved to a timestamped CSV, loaded into ResultDataTable through PreProcessorLoader
 * and validated; missing ledgers, units or stock items can be created through separate forms whose
 * events refresh the cached lists and re-mark cells. Upload groups sheet rows into vouchers,
 * builds one XML request per group from embedded templates and sends it.
 * PopulateUploadStatusDetails then copies each row's status back onto the sheet, and the table is
 * exported to a result CSV. These steps share ResultDataTable, actualDataStartRow and the status
 * and UOM column index fields, so the table's row order has to follow the sheet's; the rest
 * handles workbook loading and the sheet's row limit.
 */
using BusinessEntity;
using BusinessLayer;
using PreProcessorLoader;
using PreProcessorUploader;
using System.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using Utility;
using System.Data;
using global::Utility.ExceptionHelper;
using System.Reflection;
using Syncfusion.XlsIO;
using System.Xml.Serialization;
using System.Drawing;
using System.Windows.Forms;

namespace JaldeTix
{
    public partial class JournalWithInventoryByRowForm : Form
    {
        /// <summary>
        /// Runs the load-and-validate pass shared by verify (showSuccessPopUp true) and upload
        /// (false), and returns true only when ResultDataTable was filled and every row passed
        /// validation. With true it also cleans cells before loading and ends with a success
        /// message; with false the sheet is loaded as typed. A false result means an error was
        /// shown or a create form was opened, and callers stop in both cases.
        /// </summary>
        private bool PopulateResultDataTableAndValidateData(bool showSuccessPopUp)
        {
            try
            {
                // Validation indexes and these invalid-name lists are reset first so this pass
                // starts from empty lists; the validation call further down refills them.
                ResetRowAndColumnValidationIndex();
                invalidInventoryItems.Clear();
                invalidInventoryUnits.Clear();
                invalidCostCentres.Clear();
                invalidGodowns.Clear();
                invalidLedgers.Clear();
                string inputFilePath = Path.Combine(AppDataFolder, "Input");
                // The timestamp has one-second resolution, so two runs within the same second
                // produce the same file name and the later save replaces the earlier file.
                string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                inputFilePath = Path.Combine(inputFilePath, fileName);
                // The loaders read the sheet from this saved CSV, not from the live grid. The
                // verify path saves it again after its cleanup.
                SaveInputFile(inputFilePath);
                EntityMetadata.FilePath = inputFilePath;
                SetPreProcessors();

                if (showSuccessPopUp)
                {
                    // Verify-only cleanup: trims three text columns, rounds rate and discount and
                    // recomputes the amount; the save that follows overwrites the first CSV at the
                    // same path, so the loader sees the cleaned values.
                    TrimColumnValues("Inventory_Name");
                    TrimColumnValues("Inventory_UOM");
                    TrimColumnValues("Invoice_Number");
                    RoundOffColumn("Inventory_Rate");
                    RoundOffColumn("Discount");
                    CalculateInventoryAmount();
                    SaveInputFile(inputFilePath);
                }

                // ResultDataTable is reassigned here, so the table from an earlier verify or
                // upload is no longer used after this line.
                ResultDataTable = this.PreProcessorLoader.CreateTableSchema();
                string errorMessage;
                // The input is checked against the schema before any data is read; on failure
                // nothing is loaded and the loader's message is shown.
                if (!this.PreProcessorLoader.ValidateInput(ResultDataTable, out errorMessage))
                {
                    ShowErrorMessage(errorMessage, true);
                    return false;
                }

                if (showSuccessPopUp)
                {
                    // The parameterless RoundOffColumn runs only on the verify path, after the
                    // schema check and before the data is read.
                    RoundOffColumn();
                }

                // btnUpload_Click and PopulateUploadStatusDetails map table rows to sheet rows by
                // offsetting with actualDataStartRow, so they rely on the rows read here following
                // sheet order.
                this.PreProcessorLoader.ReadData(ResultDataTable, inputFilePath);
                PopulateSummary();
                // Old cell comments are cleared before validation so only issues found in this
                // pass stay marked; Invalidate repaints the grid.
                journalWithInventorySpreadSheet.ActiveSheet.Comments.Clear();
                journalWithInventorySpreadSheet.ActiveGrid.Invalidate();
                string validationMessage;
                // On failure, missing ledgers, units and items are offered for creation in that
                // order. The first prompt the user accepts opens a non-modal create form and
                // returns false at once, so later categories wait for another verify; declining
                // moves on to the next prompt, and declining all shows the validation message.
                if (!ValidateInputDataAndSetError(out validationMessage))
                {
                    if (invalidCreditDebitLedgers != null && invalidCreditDebitLedgers.Count() > 0)
                    {
                        // Duplicates are removed before counting, so a ledger missing on several
                        // rows counts once: a list of A, A, B gives 2 in the prompt.
                        invalidCreditDebitLedgers = invalidCreditDebitLedgers.Distinct().ToList();
                        var result = MessageBox.Show(string.Format("{0} ledgers are not available in Tally. Do you want to create it?", invalidCreditDebitLedgers.Count), "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if (result == DialogResult.Yes)
                        {
                            // Every missing ledger is proposed under the fixed parent group Sundry
                            // Debtors.
                            List<LedgerCreation> ledgerCreation = invalidCreditDebitLedgers.Select(l => new LedgerCreation()
                            {
                                Name = l,
                                Parent = "Sundry Debtors"
                            }).ToList();

                            CreateNewLedgerForm createNewLedgerForm = new CreateNewLedgerForm(uiHelper, EntityMetadata, ledgerCreation);
                            // The handler reloads the ledger cache and re-marks ledger names when
                            // the form reports creation; validation is not rerun automatically.
                            createNewLedgerForm.NewLedgerCreated += new EventHandler(CreateLedgersForm_NewLedgerCreated);
                            createNewLedgerForm.Show();
                            return false;
                        }
                    }

                    if (invalidInventoryUnits != null && invalidInventoryUnits.Any())
                    {
                        invalidInventoryUnits = invalidInventoryUnits.Distinct().ToList();
                        List<UnitCreation> unitCreation = invalidInventoryUnits.Select(u => new UnitCreation()
                        {
                            Name = u
                        }).ToList();
                        var result = MessageBox.Show(string.Format("{0} units are not available in Tally. Do you want to create it?", invalidInventoryUnits.Count), "Missing Ledger", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if (result == DialogResult.Yes)
                        {
                            CreateNewUnitForm createNewUnitForm = new CreateNewUnitForm(uiHelper, EntityMetadata, unitCreation);
                            // The handler appends the created names to the local units list and
                            // re-marks the UOM cells.
                            createNewUnitForm.NewUnitCreated += CreateNewUnitForm_NewUnitCreated;
                            createNewUnitForm.Show();
                            return false;
                        }
                    }

                    if (invalidInventoryItems != null && invalidInventoryItems.Count() > 0)
                    {
                        invalidInventoryItems = invalidInventoryItems.Distinct().ToList();
                        var result = MessageBox.Show(string.Format("{0} inventory item(s) are not available in Tally. Do you want to create it?", invalidInventoryItems.Count), "Missing Inventory", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if (result == DialogResult.Yes)
                        {
                            // The current units list is passed along with the distinct missing
                            // item names.
                            CreateInventoryForm createInventoryForm = new CreateInventoryForm(uiHelper, EntityMetadata, invalidInventoryItems, units);
                            createInventoryForm.NewInventoryCreated += CreateInventoryForm_NewInventoryCreated;
                            createInventoryForm.Show();
                            return false;
                        }
                    }

                    // Reached when validation failed and no create form was opened, either because
                    // nothing was missing or because the user declined each prompt.
                    ShowErrorMessage(validationMessage, true);
                    return false;
                }

                if (showSuccessPopUp)
                {
                    ShowSuccessMessage("Verification process is completed successfully. No Error found.");
                }

                return true;
            }
            catch (DuplicateColumnException duplicateColumnException)
            {
                // Both handlers log and rethrow; btnUpload_Click catches DuplicateColumnException
                // separately to show the duplicate column name.
                string errorMessage = "Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(duplicateColumnException);
                _logger.Error(errorMessage);
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating the result datatable. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Handles units created from the verify prompt by appending the returned names to the
        /// in-memory units list, without fetching units again, and then re-checking the UOM cells.
        /// A null or empty list leaves units unchanged but still re-checks.
        /// </summary>
        private void CreateNewUnitForm_NewUnitCreated(object sender, NewUnitEventArgs e)
        {
            try
            {
                List<string> newUnits = e.Units;
                if (newUnits != null && newUnits.Any())
                {
                    units.AddRange(newUnits);
                }

                HighlightMissingUnitName();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while reloading units after creating new units created successfully. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Re-marks Inventory_UOM cells against the current units list: blank cells and known units
        /// lose any comment, unknown units get one. Nothing happens when the sheet has only a
        /// header row or when units is null or empty.
        /// </summary>
        private void HighlightMissingUnitName()
        {
            try
            {
                // The UsedRange row count serves as the last sheet row to scan; a count of 1 means
                // only the header is present.
                int endRow = journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows.Count();
                if (endRow > 1)
                {
                    int endColumnIndex = journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                    if (units != null && units.Any())
                    {
                        inventoryUnitOfMeasurementColumnIndex = -1;
                        for (int col = 0; col < endColumnIndex; col++)
                        {
                            if ("Inventory_UOM".Equals(journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[col].DisplayText))
                            {
                                // Rows[0].Columns is zero-based while Range is one-based, so a
                                // header found at col 3 gives Range column 4.
                                inventoryUnitOfMeasurementColumnIndex = col + 1;
                                break;
                            }
                        }

                        // The index is reset before the search, so this message shows when no
                        // header matched.
                        if (inventoryUnitOfMeasurementColumnIndex == -1)
                        {
                            ShowErrorMessage("Inventory_UOM column does not exists.", false);
                            return;
                        }

                        // Scanning starts at actualDataStartRow and includes endRow. It stops at
                        // the first row whose cells from column 1 to endColumnIndex are all blank,
                        // so rows below a blank gap are not re-checked.
                        for (int index = actualDataStartRow; index < endRow + 1; index++)
                        {
                            if (journalWithInventorySpreadSheet.ActiveSheet.Range[index, 1, index, endColumnIndex].IsBlank)
                            {
                                break;
                            }

                            string unitName = journalWithInventorySpreadSheet.ActiveSheet.Range[index, inventoryUnitOfMeasurementColumnIndex].DisplayText;
                            // The match is on the displayed text with exact string equality, so a
                            // unit that differs only in case or spacing is marked as missing;
                            // blank unit cells are never flagged here.
                            if (string.IsNullOrWhiteSpace(unitName) || units.Contains(unitName))
                            {
                                // A cell marked in an earlier pass may now hold a known unit, for
                                // example after units were created, so its comment is removed and
                                // the cell repainted.
                                if (journalWithInventorySpreadSheet.ActiveSheet.Range[index, inventoryUnitOfMeasurementColumnIndex].Comment != null)
                                {
                                    journalWithInventorySpreadSheet.ActiveSheet.Range[index, inventoryUnitOfMeasurementColumnIndex].Comment.Remove();
                                    journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(index, inventoryUnitOfMeasurementColumnIndex);
                                }

                                continue;
                            }

                            journalWithInventorySpreadSheet.ActiveSheet.Range[index, inventoryUnitOfMeasurementColumnIndex].AddComment().Text = "Unit does not exists in tally.";
                            journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(index, inventoryUnitOfMeasurementColumnIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while highlighting missing unit name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reloads stock items from scratch after inventory creation and rebinds the name and unit
        /// dropdowns. Comments left by the last verify are not touched, so a new verify is needed
        /// to clear them.
        /// </summary>
        private void CreateInventoryForm_NewInventoryCreated(object sender, EventArgs e)
        {
            try
            {
                //Reload Inventories
                stockItems.Clear();
                PopulateStockItems();
                //Rebind headers dropdown values.
                SetInventoryNameDropdownValues();
                SetInventoryUnitDropdownValues();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while reloading inventories. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Replaces the cached ledger list under the ALL key with a full fetch through LedgerBL,
        /// then re-marks ledger names. The cache is refreshed only when that key already exists;
        /// other keys in ledgersMap keep their old lists.
        /// </summary>
        private void CreateLedgersForm_NewLedgerCreated(object sender, EventArgs e)
        {
            try
            {
                if (ledgersMap.ContainsKey("ALL"))
                {
                    ILedgerBL ledgerBL = new LedgerBL();
                    ledgersMap["ALL"] = ledgerBL.GetAllLedgers();
                }

                HighlightMissingLedgerName();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while reloading purchase party name ledgers after creating new ledgers successfully. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Saves the current workbook as the company template, then calls ClearTemplateFile. Errors
        /// are logged and not rethrown, so a failed template save does not stop the upload that
        /// calls it.
        /// </summary>
        private void SaveTemplateFile()
        {
            try
            {
                fileUtility.CreateFolder(CompanyTemplateFolderPath);
                journalWithInventorySpreadSheet.SaveAs(CompanyTemplateFilePath);
                ClearTemplateFile();
            }
            catch (Exception e)
            {
                _logger.Error("Exception while saving template file. Exception: " + ExceptionUtility.GetExceptionDetail(e));
            }
        }

        /// <summary>
        /// Upload entry point: checks the company match, runs validation without the verify
        /// cleanup, groups sheet rows into vouchers and sends each group. It then writes statuses
        /// back to the sheet and exports ResultDataTable to a timestamped CSV under Output. Errors
        /// are shown to the user, not rethrown.
        /// </summary>
        private void btnUpload_Click(object sender, EventArgs eventArgs)
        {
            try
            {
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", true);
                    return;
                }

                // Passing false skips trimming, rounding and the success popup; any false result,
                // including one that opened a create form, ends the upload here.
                if (!PopulateResultDataTableAndValidateData(false))
                {
                    return;
                }

                if (ResultDataTable.Rows.Count == 0)
                {
                    ShowErrorMessage("No data found to upload. Kindly enter valid data.", true);
                    return;
                }

                // The template is saved only after validation passed and at least one row exists.
                SaveTemplateFile();

                string resultFilePath = Path.Combine(AppDataFolder, "Output");
                string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".csv";
                resultFilePath = Path.Combine(resultFilePath, fileName);

                int rowNumber = 1;
                // Each key is one voucher group and its value lists the sheet row indexes of that
                // group's lines; the whole list goes to Upload together so the lines form one
                // voucher.
                Dictionary<int, List<int>> groupRecords = GetGroupRecords();

                // The progress bar counts groups, not rows, and advances by one after each group
                // is sent.
                ShowProgressBar("Upload", groupRecords.Keys.Count, false);

                foreach (var groupDetail in groupRecords.Keys)
                {
                    var rowIndexes = groupRecords[groupDetail];
                    List<DataRow> invoiceRows = new List<DataRow>();
                    // rowNumber in these log lines counts groups, so a group of three lines is
                    // logged under a single ROW number.
                    _logger.Info(string.Format("*****************START PROCESSING ROW #{0}***********************", rowNumber));

                    if (rowIndexes.Count > 0)
                    {
                        foreach (var rowIndex in rowIndexes)
                        {
                            // Sheet row indexes become table indexes by subtracting
                            // actualDataStartRow; with actualDataStartRow at 2, sheet row 5 reads
                            // ResultDataTable row 3.
                            DataRow drow = ResultDataTable.Rows[rowIndex - actualDataStartRow];
                            invoiceRows.Add(drow);
                            // Validate runs on every row of the group, including rows whose
                            // pre-processing is skipped below.
                            Validator.Validate(drow, EntityMetadata);

                            // A row whose Status is not NotStarted skips only the pre-processing
                            // step; it was already added to invoiceRows and still goes to Upload
                            // with its group.
                            if (!"NotStarted".Equals(drow["Status"].ToString()))
                            {
                                _logger.Info(string.Format("*****************ROW #{0} IS ALREADY PROCEED. SKIPPING THE PROCESSING.***********************", rowNumber));
                                continue;
                            }

                            if (this.PreProcessorUploader != null)
                            {
                                _logger.Info("Start Preprocessing the row.");
                                this.PreProcessorUploader.Process(drow);
                                _logger.Info("Successfull preprocessed the row.");
                            }

                        }
                    }

                    // Upload is called even when rowIndexes is empty; for an empty list it only
                    // logs and returns.
                    Upload(invoiceRows);
                    IncrementProgressBarValue(1);
                    _logger.Info(string.Format("*****************END PROCESSING ROW #{0}***********************", rowNumber));
                    rowNumber++;
                }

                int successCount = 0;
                int failedCount = 0;
                // Runs after all groups are sent, so the statuses held in ResultDataTable at that
                // point are written to the sheet in one pass.
                PopulateUploadStatusDetails(out successCount, out failedCount);
                string cacheId = Guid.NewGuid().ToString();

                // The exported CSV carries ResultDataTable as it stands after upload, including
                // Status and StatusComments.
                uiHelper.Export(resultFilePath, ResultDataTable);

                var result = MessageBox.Show(string.Format("Upload Completed!.\nResult CSV is also generated at {0}. Do you want to Open it?", resultFilePath), "Success", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                if (result == DialogResult.Yes)
                {
                    System.Diagnostics.Process.Start(resultFilePath);
                }
            }
            catch (DuplicateColumnException duplicateColumnException)
            {
                _logger.Error("Duplicate column exist in input data table. Exception: " + ExceptionUtility.GetExceptionDetail(duplicateColumnException));
                // Duplicate headers reach here from the validation pass, which logs and rethrows
                // them.
                ShowErrorMessage("Sales With Inventory sheet has duplicate header: " + duplicateColumnException.ColumnName, true);
            }
            catch (Exception e)
            {
                string errorMessage = "Exception while uploading the file. Exception: " + ExceptionUtility.GetExceptionDetail(e);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage, false);
            }
        }

        /// <summary>
        /// Copies each processed row's Status and StatusComments from ResultDataTable into the
        /// sheet and counts the results; table row i goes to sheet row actualDataStartRow + i. Rows
        /// whose Status is blank or NotStarted are left untouched and not counted; Failed counts as
        /// failed and any other status as a success. Statuses Success, Failed, NotStarted and blank
        /// give successCount 1 and failedCount 1.
        /// </summary>
        private void PopulateUploadStatusDetails(out int successCount, out int failedCount)
        {
            try
            {
                int rowIndex = actualDataStartRow;
                successCount = 0;
                failedCount = 0;
                // The header is read from sheet row 0 here, as in HighlightMissingUnitName.
                // Both use the Columns collection with a zero-based index, and the +1 below
                // turns it into a one-based Range column.
                int totalColumn = journalWithInventorySpreadSheet.ActiveSheet.UsedRange.Rows[1].Columns.Count();
                // No break here: if a header name appears twice, the last match sets the index. A
                // header that is not found leaves statusColumnIndex or statusCommentsColumnIndex
                // at the value from an earlier run.
                for (int index = 0; index < totalColumn; index++)
                {
                    if ("Status".Equals(journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[index].DisplayText))
                    {
                        statusColumnIndex = index + 1;
                    }

                    if ("StatusComments".Equals(journalWithInventorySpreadSheet.ActiveSheet.Rows[0].Columns[index].DisplayText))
                    {
                        statusCommentsColumnIndex = index + 1;
                    }
                }

                foreach (DataRow drow in ResultDataTable.Rows)
                {
                    if (drow["Status"] != null
                        && !string.IsNullOrWhiteSpace(drow["Status"].ToString())
                        && !"NotStarted".Equals(drow["Status"]))
                    {
                        string rowStatus = drow["Status"].ToString();
                        journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].Value = rowStatus;
                        journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusCommentsColumnIndex].Value = drow["StatusComments"].ToString();
                        // Red fill for Failed and green for every other written status, with white
                        // centred text on a crosshatch pattern.
                        journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Color = "Failed".Equals(rowStatus) ? Color.Red : Color.Green;
                        journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.Font.Color = Syncfusion.XlsIO.ExcelKnownColors.White;
                        journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
                        journalWithInventorySpreadSheet.ActiveSheet.Range[rowIndex, statusColumnIndex].CellStyle.FillPattern = ExcelPattern.ThinHorizontalCrosshatch;
                        journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusColumnIndex);
                        journalWithInventorySpreadSheet.ActiveGrid.InvalidateCell(rowIndex, statusCommentsColumnIndex);

                        if ("Failed".Equals(rowStatus))
                        {
                            failedCount++;
                        }
                        else
                        {
                            successCount++;
                        }
                    }

                    // rowIndex advances for every table row, written or not, so sheet rows stay
                    // aligned with table rows.
                    rowIndex++;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating the upload status details. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Builds and sends one voucher for a group of rows, taking the transaction type from the
        /// first row. Only JOURNAL is accepted, compared after ToUpper so any letter case passes;
        /// any other type throws into the inner catch. On any error only the first row is marked
        /// Failed with the message, and the other rows in the group keep their status.
        /// </summary>
        private void Upload(List<DataRow> rows)
        {
            try
            {
                if (rows != null && rows.Count() == 0)
                {
                    _logger.Info("There are no records to upload.");
                    return;
                }

                DataRow drow = rows[0];

                try
                {
                    string inventoryTransfer = drow["TransactionType"].ToString();
                    if (string.IsNullOrWhiteSpace(inventoryTransfer))
                    {
                        throw new Exception("Invalid Transaction Type. It is null, empty or whitespace.");
                    }

                    string requestPayload = string.Empty;
                    if (inventoryTransfer.ToUpper() == "JOURNAL")
                    {
                        requestPayload = GetJournalWithInventoryRequest(rows);
                    }
                    else
                    {
                        throw new Exception("Invalid Transaction Type.");
                    }

                    // An empty payload is not sent, and the rows keep their statuses.
                    if (!string.IsNullOrWhiteSpace(requestPayload))
                    {
                        uiHelper.SendRequest(rows, requestPayload);
                    }
                }
                catch (Exception e)
                {
                    string errorMessage = "Exception while uploading the data into tally. Exception: " + ExceptionUtility.GetExceptionDetail(e);
                    drow["StatusComments"] = errorMessage;
                    drow["Status"] = "Failed";
                    _logger.Error(errorMessage);
                }
            }
            catch (Exception e)
            {
                // Errors outside the per-voucher block are only logged, so the upload loop goes on
                // to the next group.
                string errorMessage = "Exception while uploading the data into tally. Exception: " + ExceptionUtility.GetExceptionDetail(e);
                _logger.Error(errorMessage);
            }
        }

        /// <summary>
        /// Returns the category of the first cost centre whose name matches exactly and
        /// case-sensitively. A blank name, a null CostCentres list or no match gives an empty
        /// string.
        /// </summary>
        private string GetCostCentreCategory(string costCentreName)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(costCentreName))
                {
                    return string.Empty;
                }

                if (CostCentres != null)
                {
                    foreach (var costCenter in CostCentres)
                    {
                        if (costCentreName.Equals(costCenter.Name))
                        {
                            return costCenter.Category;
                        }
                    }
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting cost centre category for cost centre name. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Builds the XML request for one voucher by filling embedded templates, with header
        /// placeholders taken from the first row. Each row's columns are walked in table order:
        /// Ledger_Name sets the account name, and each later amount column adds a debit or credit
        /// entry for it. Cost-centre and bill-allocation blocks are added when the row has those
        /// values. Debit entries are collected separately and inserted at the end; credit entries
        /// go into the body as they are built.
        /// </summary>
        private string GetJournalWithInventoryRequest(List<DataRow> rows)
        {
            try
            {
                var assembly = Assembly.GetExecutingAssembly();
                // Five templates are read from embedded resources by manifest name.
                // GetManifestResourceStream returns null for a name it cannot find, the
                // StreamReader constructor then throws, and the error is logged and rethrown.
                StreamReader jsonRequestTemplateStreamReader = new StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.JournalWithInventoryBody.xml"));
                StreamReader inventoryCreditEntryBodyTemplateStreamReader = new StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicJournalWithInventoryCreditEntry.xml"));
                StreamReader inventoryDebitEntryBodyTemplateStreamReader = new StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicJournalWithInventoryDebitEntry.xml"));
                StreamReader costCentreLedgerEntryBodyTemplateStreamReader = new StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicJournalCostCentre.xml"));
                StreamReader billAllocationStreamReader = new StreamReader(assembly.GetManifestResourceStream("JaldeTix.XmlRequestTemplate.DynamicJournalBillAllocation.xml"));

                string jsonRequestTemplate = string.Empty, inventoryCreditEntryBodyTemplate = string.Empty, inventoryDebitEntryBodyTemplate = string.Empty, dynamicCostCentreLedgerEntryBodyTemplate = string.Empty, dynamicBillAllocationEntryBodyTemplate = string.Empty;
                using (jsonRequestTemplateStreamReader) jsonRequestTemplate = jsonRequestTemplateStreamReader.ReadToEnd();
                using (inventoryCreditEntryBodyTemplateStreamReader) inventoryCreditEntryBodyTemplate = inventoryCreditEntryBodyTemplateStreamReader.ReadToEnd();
                using (inventoryDebitEntryBodyTemplateStreamReader) inventoryDebitEntryBodyTemplate = inventoryDebitEntryBodyTemplateStreamReader.ReadToEnd();
                using (costCentreLedgerEntryBodyTemplateStreamReader) dynamicCostCentreLedgerEntryBodyTemplate = costCentreLedgerEntryBodyTemplateStreamReader.ReadToEnd();
                using (billAllocationStreamReader) dynamicBillAllocationEntryBodyTemplate = billAllocationStreamReader.ReadToEnd();

                if (rows.Count > 0)
                {
                    DataRow row = rows[0];
                    int invoiceNumberColumnIndex = row.Table.Columns["Voucher_Number"].Ordinal;
                    string companyName = row["CompanyName"].ToString();

                    jsonRequestTemplate = jsonRequestTemplate.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(companyName));
                    jsonRequestTemplate = jsonRequestTemplate.Replace("@VoucherDate", Convert.ToDateTime(row["Date"]).ToString("yyyyMMdd"));
                    jsonRequestTemplate = jsonRequestTemplate.Replace("@VoucherType", stringUtility.HandleSpecialCharacterForRequest(row["Voucher_Type"].ToString()));
                    jsonRequestTemplate = jsonRequestTemplate.Replace("@VoucherNumber", stringUtility.HandleSpecialCharacterForRequest(row["Voucher_Number"].ToString()));
                    jsonRequestTemplate = jsonRequestTemplate.Replace("@Narration", stringUtility.HandleSpecialCharacterForRequest(row["Narration"].ToString()));
                }

                // Insertion point just after the last </INVOICEEXPORTLIST.LIST> close tag,
                // computed once after the header is filled. Every credit entry and, at the end,
                // the debit block are inserted at this same index, so each insert lands before the
                // previous ones: credits end up in reverse order of creation and all debits come
                // before them.
                int lastInventoryDetailIndex = jsonRequestTemplate.LastIndexOf("</INVOICEEXPORTLIST.LIST>") + "</INVOICEEXPORTLIST.LIST>".Length;
                string inventoryDebitEntryRequest = string.Empty;
                foreach (var drow in rows)
                {
                    string debitAccountName = string.Empty;
                    string costCentreName = drow["Cost_Centre"].ToString();
                    string referenceName = drow["Reference_Number"].ToString();
                    string inventoryName = drow["Inventory_Name"].ToString();
                    string inventoryQty = drow["Inventory_Qty"].ToString();
                    string inventoryRate = drow["Inventory_Rate"].ToString();
                    string inventoryUOM = drow["Inventory_UOM"].ToString();
                    string inventoryAmount = drow["Inventory_Amount"].ToString();
                    string GodownName = drow["Godown_Name"].ToString();

                    // The scan depends on column order: Ledger_Name must precede the amount
                    // columns it applies to, since an amount column met while debitAccountName is
                    // empty is skipped. Contains is used, so any column whose name includes
                    // Debit_Amount or Credit_Amount is treated as one.
                    for (int i = 0; i < drow.Table.Columns.Count; i++)
                    {
                        string columnName = drow.Table.Columns[i].ColumnName;

                        if (columnName.Equals("Ledger_Name"))
                        {
                            debitAccountName = drow[columnName].ToString();
                            continue;
                        }
                        else if (columnName.Contains("Debit_Amount"))
                        {
                            decimal value;

                            if (!string.IsNullOrWhiteSpace(debitAccountName) && decimal.TryParse(drow[columnName].ToString(), out value))
                            {
                                // Debit amounts are sent negated: a Debit_Amount of 500 becomes
                                // -500 in the ledger, bill, cost-centre and inventory amount
                                // fields.
                                value = -1 * value;
                                // Each debit entry is appended to the shared debit string, and the
                                // replacements below run over that whole string; earlier entries
                                // were already filled, so only the newest still holds
                                // placeholders. A value that does not parse as a decimal adds no
                                // entry.
                                inventoryDebitEntryRequest = inventoryDebitEntryRequest + inventoryDebitEntryBodyTemplate + Environment.NewLine;
                            }
                            else
                            {
                                continue;
                            }

                            if (!string.IsNullOrWhiteSpace(costCentreName))
                            {
                                // LastIndexOf targets the entry just appended, the last one in the
                                // accumulated string, and the cost-centre block goes right after
                                // its </SERVICETAXDETAILS.LIST> tag.
                                int costAllocationEndIndex = inventoryDebitEntryRequest.LastIndexOf("</SERVICETAXDETAILS.LIST>") + "</SERVICETAXDETAILS.LIST>".Length;
                                inventoryDebitEntryRequest = inventoryDebitEntryRequest.Insert(costAllocationEndIndex, dynamicCostCentreLedgerEntryBodyTemplate);
                            }
                            if (!string.IsNullOrWhiteSpace(referenceName))
                            {
                                // The bill-allocation block is likewise placed after the newest
                                // entry's last </BANKALLOCATIONS.LIST> tag.
                                int billAllocationEndIndex = inventoryDebitEntryRequest.LastIndexOf("</BANKALLOCATIONS.LIST>") + "</BANKALLOCATIONS.LIST>".Length;
                                inventoryDebitEntryRequest = inventoryDebitEntryRequest.Insert(billAllocationEndIndex, dynamicBillAllocationEntryBodyTemplate);
                            }
                            inventoryDebitEntryRequest = inventoryDebitEntryRequest.Replace("@DebitAccount1Amount", stringUtility.HandleSpecialCharacterForRequest(value.ToString()));
                            inventoryDebitEntryRequest = inventoryDebitEntryRequest.Replace("@DebitAccount1", stringUtility.HandleSpecialCharacterForRequest(debitAccountName));
                            inventoryDebitEntryRequest = inventoryDebitEntryRequest.Replace("@RefNum", stringUtility.HandleSpecialCharacterForRequest(referenceName));
                            inventoryDebitEntryRequest = inventoryDebitEntryRequest.Replace("@BillAllocationAmount", stringUtility.HandleSpecialCharacterForRequest(value.ToString()));
                            inventoryDebitEntryRequest = inventoryDebitEntryRequest.Replace("@CostCentreName", stringUtility.HandleSpecialCharacterForRequest(costCentreName));
                            inventoryDebitEntryRequest = inventoryDebitEntryRequest.Replace("@CostCentreAmount", stringUtility.HandleSpecialCharacterForRequest(value.ToString()));
                            string costCentreCategory = GetCostCentreCategory(costCentreName);
                            inventoryDebitEntryRequest = inventoryDebitEntryRequest.Replace("@CostCentreCategory", stringUtility.HandleSpecialCharacterForRequest(costCentreCategory));

                            //Inventory Edit
                            inventoryDebitEntryRequest = inventoryDebitEntryRequest.Replace("@InventoryName", stringUtility.HandleSpecialCharacterForRequest(inventoryName));
                            // Rate, quantity and amount are inserted as they are, while names pass
                            // through HandleSpecialCharacterForRequest.
                            inventoryDebitEntryRequest = inventoryDebitEntryRequest.Replace("@InventoryRate", inventoryRate);
                            inventoryDebitEntryRequest = inventoryDebitEntryRequest.Replace("@InventoryUOM", stringUtility.HandleSpecialCharacterForRequest(inventoryUOM));
                            inventoryDebitEntryRequest = inventoryDebitEntryRequest.Replace("@InventoryAmount", value.ToString());
                            inventoryDebitEntryRequest = inventoryDebitEntryRequest.Replace("@InventoryQty", inventoryQty);
                            inventoryDebitEntryRequest = inventoryDebitEntryRequest.Replace("@GodownName", stringUtility.HandleSpecialCharacterForRequest(GodownName));
                        }
                        else if (columnName.Contains("Credit_Amount"))
                        {
                            // Unlike debits, the credit amount is used as the cell text, not the
                            // parsed value, and is not negated; TryParse only decides whether an
                            // entry is made.
                            string creditAmount = drow[columnName].ToString();
                            decimal value;

                            if (string.IsNullOrWhiteSpace(debitAccountName) || !decimal.TryParse(creditAmount, out value))
                            {
                                continue;
                            }

                            // Each credit entry is built from the template text alone, so IndexOf
                            // finds this entry's own tag.
                            string inventoryCreditEntryRequest = inventoryCreditEntryBodyTemplate;
                            if (!string.IsNullOrWhiteSpace(costCentreName))
                            {
                                int costAllocationEndIndex = inventoryCreditEntryRequest.IndexOf("</SERVICETAXDETAILS.LIST>") + "</SERVICETAXDETAILS.LIST>".Length;
                                inventoryCreditEntryRequest = inventoryCreditEntryRequest.Insert(costAllocationEndIndex, dynamicCostCentreLedgerEntryBodyTemplate);
                            }
                            if (!string.IsNullOrWhiteSpace(referenceName))
                            {
                                int billAllocationEndIndex = inventoryCreditEntryRequest.LastIndexOf("</BANKALLOCATIONS.LIST>") + "</BANKALLOCATIONS.LIST>".Length;
                                inventoryCreditEntryRequest = inventoryCreditEntryRequest.Insert(billAllocationEndIndex, dynamicBillAllocationEntryBodyTemplate);
                            }
                            // The entry is inserted into the main request first and the
                            // replacements then run over the whole request; entries inserted
                            // earlier were already filled, so only this one changes.
                            jsonRequestTemplate = jsonRequestTemplate.Insert(lastInventoryDetailIndex, inventoryCreditEntryRequest);
                            jsonRequestTemplate = jsonRequestTemplate.Replace("@CreditAccount1Amount", stringUtility.HandleSpecialCharacterForRequest(creditAmount));
                            jsonRequestTemplate = jsonRequestTemplate.Replace("@CreditAccount1", stringUtility.HandleSpecialCharacterForRequest(debitAccountName));

                            jsonRequestTemplate = jsonRequestTemplate.Replace("@RefNum", stringUtility.HandleSpecialCharacterForRequest(referenceName));
                            jsonRequestTemplate = jsonRequestTemplate.Replace("@BillAllocationAmount", stringUtility.HandleSpecialCharacterForRequest(creditAmount));
                            jsonRequestTemplate = jsonRequestTemplate.Replace("@CostCentreName", stringUtility.HandleSpecialCharacterForRequest(costCentreName));
                            jsonRequestTemplate = jsonRequestTemplate.Replace("@CostCentreAmount", stringUtility.HandleSpecialCharacterForRequest(creditAmount));
                            string costCentreCategory = GetCostCentreCategory(costCentreName);
                            jsonRequestTemplate = jsonRequestTemplate.Replace("@CostCentreCategory", stringUtility.HandleSpecialCharacterForRequest(costCentreCategory));

                            //Inventory Edit
                            jsonRequestTemplate = jsonRequestTemplate.Replace("@InventoryName", stringUtility.HandleSpecialCharacterForRequest(inventoryName));
                            jsonRequestTemplate = jsonRequestTemplate.Replace("@InventoryRate", inventoryRate);
                            jsonRequestTemplate = jsonRequestTemplate.Replace("@InventoryUOM", stringUtility.HandleSpecialCharacterForRequest(inventoryUOM));
                            jsonRequestTemplate = jsonRequestTemplate.Replace("@InventoryAmount", creditAmount);
                            jsonRequestTemplate = jsonRequestTemplate.Replace("@InventoryQty", inventoryQty);
                            jsonRequestTemplate = jsonRequestTemplate.Replace("@GodownName", stringUtility.HandleSpecialCharacterForRequest(GodownName));
                        }
                    }
                }

                // The debit block is inserted last, at the same index, which places it ahead of
                // every credit entry.
                jsonRequestTemplate = jsonRequestTemplate.Insert(lastInventoryDetailIndex, inventoryDebitEntryRequest);
                return jsonRequestTemplate;
            }
            catch (Exception e)
            {
                string error = "Exception while getting contra data. Exception: " + ExceptionUtility.GetExceptionDetail(e);
                _logger.Error(error);
                throw;
            }
        }

        private void toggleResetButton_ToggleStateChanged(object sender, Syncfusion.Windows.Forms.Tools.ToggleStateChangedEventArgs e)
        {

        }

        /// <summary>
        /// After a workbook loads, makes its first worksheet active and sets the sheet's row limit,
        /// then runs the per-sheet setup and loads the imported entities. Errors are logged and
        /// shown rather than rethrown, so the form stays open after a failed load.
        /// </summary>
        private void journalWithInventorySpreadSheet_WorkbookLoaded(object sender, Syncfusion.Windows.Forms.Spreadsheet.Helpers.WorkbookLoadedEventArgs args)
        {
            try
            {
                if (journalWithInventorySpreadSheet.Workbook != null && journalWithInventorySpreadSheet.Workbook.Worksheets != null && journalWithInventorySpreadSheet.Workbook.Worksheets.Count > 0)
                {
                    journalWithInventorySpreadSheet.ActiveSheet = journalWithInventorySpreadSheet.Workbook.Worksheets[0];
                    SetSheetMaxRowCount();
                }

                // The sheet setup steps run only when the loaded workbook produced at least one
                // grid.
                if (args.GridCollection != null && args.GridCollection.Count > 0)
                {
                    ResetStatusColumnBackColor();
                    SetDataTypeOnSheet();
                    SetCellEvents();
                    SetNumberFormat();
                    LoadImportedJournalWithInventoryEntities();
                }
            }
            catch (Exception ex)
            {
                string errormessage = "Excetpion while handling workbook loaded event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errormessage);
                ShowErrorMessage(errormessage, false);
            }
        }

        /// <summary>
        /// Counts imported entities plus all their ledger entities: three entities holding 2, 0 and
        /// 4 ledger entities give 3 + 6 = 9. Entities with a null ledger list add only themselves,
        /// and a null JournalWithInventoryEntities gives 0.
        /// </summary>
        int GetJournalWithInventoryEntitiesCount()
        {
            try
            {
                int count = 0;
                if (JournalWithInventoryEntities != null)
                {
                    count = JournalWithInventoryEntities.Count;
                    if (JournalWithInventoryEntities != null)
                    {
                        count = count + JournalWithInventoryEntities.Where(j => j.JournalWithInventoryLedgerEntities != null).Sum(j => j.JournalWithInventoryLedgerEntities.Count);
                    }
                }

                return count;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting jounral entities count. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns the sheet's row limit: DefaultRowCount, raised to the entity count plus 10 when
        /// that count exceeds the default, and never below the first worksheet's used row count.
        /// With a default of 100 and 150 entities the result is 160; if the used range already
        /// spans 200 rows, 200 is returned.
        /// </summary>
        int GetMaxRowCount()
        {
            try
            {
                int maxRowCount = journalWithInventorySpreadSheet.DefaultRowCount;
                int entitiesCount = GetJournalWithInventoryEntitiesCount();
                if (JournalWithInventoryEntities != null && JournalWithInventoryEntities.Any() && entitiesCount > journalWithInventorySpreadSheet.DefaultRowCount)
                {
                    maxRowCount = Math.Max(maxRowCount, entitiesCount + 10);
                }

                // Reads Worksheets[0] rather than ActiveSheet, so the workbook must already be
                // loaded when this runs.
                maxRowCount = Math.Max(maxRowCount, journalWithInventorySpreadSheet.Workbook.Worksheets[0].UsedRange.Rows.Count());
                return maxRowCount;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting max row count. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
    }
}
