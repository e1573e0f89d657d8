/*
 * Lets the user map columns of a Marg GSTR2 purchase report to purchase fields, then turns the
 * report into a list of PurchaseEntity objects. On load, the column names of the table passed in
 * fill one shared list bound to six multi-select combo boxes, and the company's saved mappings, or
 * built-in defaults, preselect entries in them. The Load button checks the company match and saves
 * the selections as comma-joined column lists, both into MargDataSettings and into stored
 * settings. It then reads the report file named in MargDataSettings, merges its two-line header
 * and groups data rows by invoice number, adding up ledger and GST amounts chosen through the
 * state and rate settings. The result goes to a PurchaseForm and this form closes; helper methods
 * log and rethrow every exception, leaving the three event handlers to show a message box.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BusinessEntity;
using BusinessEntity.ECommerce.Marg;
using BusinessEntity.Interface;
using BusinessEntity.QuickBooks;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using JaldeTix.Utility;
using ExcelDataUtility;
using log4net;
using Utility;
using Utility.Interface;

namespace JaldeTix.ECommerce.Marg.GSTR2
{
    public partial class MargGstr2FieldMappingForm : Form
    {
        #region Fields
        /// <summary>
        /// Logger named after the form's type; every catch block in the form writes to it before
        /// rethrowing or showing a message.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private IEntityMetadata EntityMetadata;
        private IFileUtility FileUtility;
        /// <summary>
        /// Injected helper used for the company match check and handed on to PurchaseForm; saved
        /// field mappings are read and written through separate UIHelper instances.
        /// </summary>
        private IUIHelper UiHelper;
        /// <summary>
        /// Maps each PririRa field key to its comma-separated list of Marg column names; it stays
        /// null until LoadMargFieldMappingMap runs during the Load click, and
        /// PopulatePurchaseListFromMargDataTable reads it for every row.
        /// </summary>
        private Dictionary<string, string> MargFieldMappingMap;

        #endregion

        #region Properties

        /// <summary>
        /// Read from EntityMetadata.Company in the constructor; it is the key for loading, deleting
        /// and adding the saved GSTR2 field mappings.
        /// </summary>
        public System.Guid CompanyId { get; }

        /// <summary>
        /// Holds the report file name, the settings lists and, after SaveMargFieldMapping, the
        /// current field mappings; several methods read MargSettingsList[0] for form-wide flags
        /// such as IsCommonSupplier, IsCommonGstLedger and IncludeExemptedRecords.
        /// </summary>
        private MargGSTR2DataSettings MargDataSettings { get; set; }

        /// <summary>
        /// Only the column names of this caller-supplied table are used, to fill the combo box
        /// lists when the form loads; purchase data is read from the file instead.
        /// </summary>
        private DataTable MargDataTable { get; set; }

        /// <summary>
        /// This one list instance is the DataSource of all six combo boxes, so every box offers the
        /// same column names in the same order.
        /// </summary>
        private List<string> Columns { get; set; } = new List<string>();

        #endregion
        #region Constructors
        /// <summary>
        /// Stores the injected services and settings before building the controls; reading
        /// CompanyId dereferences entityMetadata.Company, so a null metadata or company throws here
        /// before any control exists.
        /// </summary>
        public MargGstr2FieldMappingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, MargGSTR2DataSettings margDataSettings, DataTable margDataTable)
        {
            this.EntityMetadata = entityMetadata;
            this.FileUtility = fileUtility;
            this.UiHelper = uiHelper;
            this.CompanyId = this.EntityMetadata.Company.Guid;
            this.MargDataSettings = margDataSettings;
            MargDataTable = margDataTable;

            // Controls exist only after this call, which is why filling and preselecting them
            // waits for the Load event.
            this.InitializeComponent();
        }

        #endregion

        #region Events

        /// <summary>
        /// Reshapes the raw report sheet into a table with named columns. With at least six rows,
        /// rows 4 and 5 (zero-based) form a two-line header that is merged into one row, and the
        /// four rows above it plus the lower header line are removed. The first column is then
        /// dropped, the remaining columns take their names from the header row, and that row is
        /// removed. A table with fewer than six rows skips the merge and uses its first row as the
        /// header; an empty table is left unchanged.
        /// </summary>
        private void ProcessMargGstr2DataTable(DataTable result)
        {
            try
            {
                if (result.Rows.Count >= 6)
                {
                    var columnCount = result.Columns.Count;
                    var firstRow = result.Rows[4];
                    var secondRow = result.Rows[5];
                    for (var columnIndex = 0; columnIndex < columnCount; columnIndex++)
                    {

                        // Only a non-blank lower cell changes the header: an upper cell over a
                        // blank lower cell keeps its text, and a column with both cells blank is
                        // only logged, with a one-based column number.
                        if (string.IsNullOrWhiteSpace(firstRow[columnIndex].ToString())
                            && string.IsNullOrWhiteSpace(secondRow[columnIndex].ToString()))
                        {
                            this._logger.Warn($"{columnIndex + 1} column header is blank.");
                        }
                        else if (!string.IsNullOrWhiteSpace(secondRow[columnIndex].ToString()))
                        {

                            // An upper part with a lower part below it are joined with an
                            // underscore, for example "IGST" over "%age" gives "IGST_%age".
                            if (!string.IsNullOrWhiteSpace(firstRow[columnIndex].ToString()))
                            {
                                firstRow[columnIndex] = firstRow[columnIndex] + "_" + secondRow[columnIndex];
                            }
                            else
                            {
                                // A lower part under a blank upper cell borrows the header already
                                // built for the column to its left. Example: "CGST" over "%age"
                                // becomes "CGST_%age", and the next column, blank over "Amount",
                                // becomes "CGST_%age_Amount", which is the name
                                // GetGstLedgersFromMargFile reads.
                                firstRow[columnIndex] = firstRow[columnIndex - 1] + "_" + secondRow[columnIndex];
                            }
                        }
                    }

                    // Removing row 0 four times drops the rows above the header, moving the merged
                    // header to index 0 and the lower header line to index 1, which the next line
                    // removes.
                    for (var index = 0; index < 4; index++)
                    {
                        result.Rows.RemoveAt(0);
                    }
                    result.Rows.RemoveAt(1);
                }

                // At this point row 0 is the header row, merged or not.
                if (result.Rows.Count > 0)
                {

                    // The first column is dropped before renaming, so index 6 below refers to the
                    // seventh column that remains after this drop.
                    result.Columns.RemoveAt(0);
                    var firstRow = result.Rows[0];
                    foreach (DataColumn column in result.Columns)
                    {
                        // Each name is the cell's text, and DataColumnCollection requires unique
                        // names, so two header cells with the same text make this assignment
                        // throw.
                        column.ColumnName = firstRow[column].ToString();
                        this.Columns.Add(column.ColumnName);
                    }
                    // The seventh column gets a fixed name whatever its header said, because
                    // GetPurchaseRelatedDataFromMargFile and SetBlankRowValuesFromPrevRow read it
                    // by that name; the entry at index 6 of Columns is overwritten with the same
                    // text.
                    if(result.Columns.Count > 6)
                    {
                        result.Columns[6].ColumnName = "LocalOrCentral";
                        Columns[6] = "LocalOrCentral";
                    }
                    

                    // The header row is removed only after its cells have served as names, leaving
                    // data rows and section heading rows.
                    result.Rows.RemoveAt(0);

                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while processing marg gstr2 datatable. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // A bare throw rethrows the original exception with its stack trace, so the
                // caller's handler can log and show it.
                throw;
            }
        }

        /// <summary>
        /// Appends every column name of MargDataTable to Columns without clearing the list first;
        /// the Load handler calls it once, before any binding.
        /// </summary>
        private void SetInputFileColumnNames()
        {
            try
            {


                foreach (DataColumn column in this.MargDataTable.Columns)
                {
                    this.Columns.Add(column.ColumnName);
                }

            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting marg sheet input column names. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Fills the combo boxes, preselects saved mappings and applies the common-supplier rule,
        /// in that order; any failure is logged, a generic message is shown and the form closes.
        /// </summary>
        private void MargFieldMappingForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Columns must be filled before binding, since each combo box takes that list as
                // its data source.
                this.SetInputFileColumnNames();
                this.BindComboBoxToColumns(this.cbInvoiceDate);
                this.BindComboBoxToColumns(this.cbInvoiceNumber);
                this.BindComboBoxToColumns(this.cbSupplierName);
                this.BindComboBoxToColumns(this.cbSupplierGSTIN);
                this.BindComboBoxToColumns(this.cbPlaceOfSupply);
                this.BindComboBoxToColumns(this.cbNarration);

                // Preselection searches each box's DisplayItems, so it can only find items after
                // the boxes have been bound.
                this.PopulateMargFields();
                // Runs after preselection so that a common supplier clears any Supplier_Name item
                // just selected; with nothing selected there, SaveMargFieldMapping saves no
                // Supplier_Name mapping.
                this.EnableSupplierNameControl();
            }
            catch(Exception ex)
            {
                var errMessage = "Exception while loading the marg integration questionnaire Form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(errMessage);
                // The detailed text goes only to the log; passing false shows the user the fixed
                // support message instead.
                this.ShowErrorMessage(errMessage, false);
                this.Close();
            }
        }

        /// <summary>
        /// Only the first MargSettingsList entry decides; missing settings, a null list or an empty
        /// list leave the supplier box enabled and its selection untouched.
        /// </summary>
        private void EnableSupplierNameControl()
        {
            try
            {
                if (this.MargDataSettings != null && this.MargDataSettings.MargSettingsList != null && this.MargDataSettings.MargSettingsList.Any() &&
                    this.MargDataSettings.MargSettingsList[0].IsCommonSupplier)
                {
                    this.cbSupplierName.Enabled = false;
                    this.cbSupplierName.SelectedItems.Clear();
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while enabling customer name text box. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Reads the company's saved GSTR2 mappings and falls back to GetDefaultMargFieldMappings
        /// when the result is null or empty; each mapping's column list is split on commas and
        /// matching items are selected in the box for that field.
        /// </summary>
        private void PopulateMargFields()
        {
            try
            {
                List<MargFieldMapping> margFieldMappings = ((IUIHelper)new UIHelper()).GetMargGSTR2FieldMappings(this.CompanyId);
                if ( margFieldMappings == null || !margFieldMappings.Any())
                {
                    _logger.Info("Marg Field Mappings is null.Populate it using default settings.");
                    margFieldMappings = GetDefaultMargFieldMappings();
                }
               
                foreach (MargFieldMapping margFieldMapping in margFieldMappings)
                {
                    var columnValue = margFieldMapping.MargColumnName;
                    if (!string.IsNullOrWhiteSpace(columnValue))
                    {
                        // Example: a saved value "Invoice No.,Desc" gives two tokens, and each
                        // selects the display item whose text equals it exactly, so case and
                        // surrounding spaces must match the column names.
                        var columnValues = columnValue.Split(',');

                        // Keys outside these six cases, such as the default Order_Id or
                        // Inventory_Qty mappings, select nothing.
                        switch (margFieldMapping.PririRaColumnName)
                        {
                            case "Invoice_Date":

                                foreach (var value in columnValues)
                                {
                                    foreach (var item in this.cbInvoiceDate.DropDownListView.View.DisplayItems)
                                    {
                                        // The inner break stops at the first matching item, so
                                        // each token selects at most one item; a token naming no
                                        // column in the list is skipped without a message.
                                        if (item.ToString().Equals(value))
                                        {
                                            this.cbInvoiceDate.SelectedItems.Add(item);
                                            break;
                                        }
                                    }
                                }

                                break;
                            case "Invoice_Number":

                                foreach (var value in columnValues)
                                {
                                    foreach (var item in this.cbInvoiceNumber.DropDownListView.View.DisplayItems)
                                    {
                                        if (item.ToString().Equals(value))
                                        {
                                            this.cbInvoiceNumber.SelectedItems.Add(item);
                                            break;
                                        }
                                    }
                                }

                                break;
                            case "Supplier_Name":

                                foreach (var value in columnValues)
                                {
                                    foreach (var item in this.cbSupplierName.DropDownListView.View.DisplayItems)
                                    {
                                        if (item.ToString().Equals(value))
                                        {
                                            this.cbSupplierName.SelectedItems.Add(item);
                                            break;
                                        }
                                    }
                                }

                                break;
                            case "Supplier_GSTIN":

                                foreach (var value in columnValues)
                                {
                                    foreach (var item in this.cbSupplierGSTIN.DropDownListView.View.DisplayItems)
                                    {
                                        if (item.ToString().Equals(value))
                                        {
                                            this.cbSupplierGSTIN.SelectedItems.Add(item);
                                            break;
                                        }
                                    }
                                }

                                break;
                            case "Place_of_Supply":

                                foreach (var value in columnValues)
                                {
                                    foreach (var item in this.cbPlaceOfSupply.DropDownListView.View.DisplayItems)
                                    {
                                        if (item.ToString().Equals(value))
                                        {
                                            this.cbPlaceOfSupply.SelectedItems.Add(item);
                                            break;
                                        }
                                    }
                                }

                                break;
                            case "Narration":

                                foreach (var value in columnValues)
                                {
                                    foreach (var item in this.cbNarration.DropDownListView.View.DisplayItems)
                                    {
                                        if (item.ToString().Equals(value))
                                        {
                                            this.cbNarration.SelectedItems.Add(item);
                                            break;
                                        }
                                    }
                                }

                                break;
                        }

                    }
                }


            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating marg fields. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Every box shares the one Columns list; EnableToken shows each chosen column as a token
        /// so one field can take several columns, and DropDownList limits input to the listed
        /// names.
        /// </summary>
        private void BindComboBoxToColumns(Syncfusion.WinForms.ListView.SfComboBox comboBox)
        {
            try
            {
                comboBox.DataSource = this.Columns;
                comboBox.EnableToken = true; ;
                comboBox.DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDownList;

            }
            catch (Exception ex)
            {
                _logger.Error("Exception while binf combo box columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Only a true flag shows the given text; otherwise a fixed support message is shown. The
        /// Load and Close handlers pass false, while the Load button handler passes true so the
        /// user sees the detail.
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

        /// <summary>
        /// A failure while closing is logged and shown as the generic message, and the form stays
        /// open.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                var errMessage = "Exception while closing the form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(errMessage);
                this.ShowErrorMessage(errMessage, false);
            }
        }

        /// <summary>
        /// Delegates to the injected UiHelper; an exception is logged and rethrown to
        /// btnLoad_Click, which shows its full text.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return this.UiHelper.IsTallyAndPririRaCompanyMatch();
            }
            catch (Exception ex)
            {
                this._logger.Error("Exception while matching Tally and PririRa Company. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {

            try
            {
                

                // The company check comes before anything is saved, so a mismatch leaves both
                // MargDataSettings and the stored mappings unchanged.
                if (!this.IsTallyAndPririRaCompanyMatch())
                {
                    this.ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }

                //Save Marg Field Mappings

                this.SaveMargFieldMapping();

                //Generate list of uploadable entities
                List<PurchaseEntity> purchaseEntities = this.GetPurchaseEntities(this.MargDataSettings);


                //Show Confirmation Form
                var confirmationForm = new PurchaseForm(this.FileUtility, this.UiHelper, this.EntityMetadata, purchaseEntities);
                // The purchase form is shown without blocking and this form then closes; an
                // exception at any earlier step skips both and leaves this form open with the
                // error text shown.
                confirmationForm.Show();

                this.Close();
            }
            catch (Exception ex)
            {
                var errMessage = "Exception while handling Load button click event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(errMessage);
                this.ShowErrorMessage(errMessage, true);

            }

        }

        /// <summary>
        /// Builds the purchase list from the report file in three steps: read and reshape the file,
        /// load the field mapping map, then walk the rows.
        /// </summary>
        private List<PurchaseEntity> GetPurchaseEntities(MargGSTR2DataSettings margGSTR2Settings)
        {
            try
            {
                List<PurchaseEntity> purchaseEntities = new List<PurchaseEntity>();

                // The file named in MargDataSettings is read again here rather than using
                // MargDataTable, and its header is reshaped by ProcessMargGstr2DataTable.
                DataTable margDt = GetDataTableForMargFile();

                // The map is built from MargFieldMappingList, which SaveMargFieldMapping has just
                // set, so this must run after the save in btnLoad_Click.
                LoadMargFieldMappingMap();

                PopulatePurchaseListFromMargDataTable(margDt, purchaseEntities);

                return purchaseEntities;

            }
            catch(Exception ex)
            {
                _logger.Error("Exception while getting purchase with inventory entities. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Adds GST ledger tuples for one tax type: the full rate is looked up in the rate map to
        /// get its label, and each GST ledger settings entry carrying that label adds one tuple of
        /// rate, tax amount and that entry's ledger name for the type.
        /// </summary>
        private void AddLedgerUsingMargGstLedgerSetting(string gstType, Dictionary<decimal, string> gstRatesMap, decimal gstRate, decimal gstTaxValue, List<(decimal, decimal, string)> gstLedgers)
        {
            try
            {
                // A zero or negative rate, including one whose cell failed to parse, adds nothing
                // and raises nothing.
                if (gstRate > 0)
                {
                    // A positive rate missing from the rate map throws, and that exception ends
                    // the whole Load click.
                    if (gstRatesMap.ContainsKey(gstRate))
                    {
                        var taxRate = gstRatesMap[gstRate];
                        // A blank label adds nothing; without the common flag, two settings
                        // entries with the same label add two tuples.
                        if (!string.IsNullOrWhiteSpace(taxRate))
                        {
                            foreach (MargGstLedgerSettings margGstLedgerSettings in this.MargDataSettings.MargGstLedgerSettingsList)
                            {
                                // When IsCommonGstLedger is set on the first settings entry, the
                                // first entry in the list matches and only it adds a tuple. This
                                // line needs MargSettingsList to hold at least one entry.
                                if (taxRate.Equals(margGstLedgerSettings.TaxRate) || this.MargDataSettings.MargSettingsList[0].IsCommonGstLedger)
                                {
                                    // A gstType other than these three matches no case and adds
                                    // nothing.
                                    switch (gstType)
                                    {
                                        case "CGST":
                                            gstLedgers.Add((gstRate, gstTaxValue, margGstLedgerSettings.CGST));
                                            break;
                                        case "SGST":
                                            gstLedgers.Add((gstRate, gstTaxValue, margGstLedgerSettings.SGST));
                                            break;
                                        case "IGST":
                                            gstLedgers.Add((gstRate, gstTaxValue, margGstLedgerSettings.IGST));
                                            break;
                                    }

                                    if (this.MargDataSettings.MargSettingsList[0].IsCommonGstLedger)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        throw new Exception($"No GST Rate Settings found for: Type: {gstType} - Rate : {gstRate}");
                    }
                }
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while FindMargGstLedgerSetting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Builds the GST ledger tuples for one data row, in the order CGST, SGST, IGST; a missing
        /// column name makes the DataRow indexer throw, and an unparsable cell parses as 0 and so
        /// adds no tuple.
        /// </summary>
        private List<(decimal, decimal, string)> GetGstLedgersFromMargFile(DataRow row)
        {
            try
            {
                List<(decimal, decimal, string)> gstLedgers = new List<(decimal, decimal, string)>();

                decimal.TryParse(row["CGST_%age"].ToString(), out decimal cgstRate);
                decimal.TryParse(row["SGST_%age"].ToString(), out decimal sgstRate);
                decimal.TryParse(row["IGST_%age"].ToString(), out decimal igstRate);
                decimal.TryParse(row["Cess"].ToString(), out decimal cessRate);

                decimal.TryParse(row["CGST_%age_Amount"].ToString(), out decimal cgstTaxValue);
                decimal.TryParse(row["SGST_%age_Amount"].ToString(), out decimal sgstTaxValue);
                decimal.TryParse(row["IGST_%age_Amount"].ToString(), out decimal igstTaxValue);
                decimal.TryParse(row["Cess"].ToString(), out decimal cessTaxValue);

                // CGST and SGST are each half of the combined GST rate, so doubling gives the full
                // rate the map is keyed by: a CGST cell of 9 becomes 18, while the tax amount
                // stays the CGST share.
                cgstRate = cgstRate * 2;
                sgstRate = sgstRate * 2;


                // The map from a full rate to its label comes from GstRateUtility; the same map
                // picks both the ledgers here and the settings entry in
                // GetPurchaseRelatedDataFromMargFile.
                Dictionary<decimal, string> gstRatesMap = new GstRateUtility().GetTaxRatesMap();

                this.AddLedgerUsingMargGstLedgerSetting("CGST", gstRatesMap, cgstRate, cgstTaxValue, gstLedgers);
                this.AddLedgerUsingMargGstLedgerSetting("SGST", gstRatesMap, sgstRate, sgstTaxValue, gstLedgers);
                this.AddLedgerUsingMargGstLedgerSetting("IGST", gstRatesMap, igstRate, igstTaxValue, gstLedgers);
                return gstLedgers;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting marg gst ledger settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Picks the MargSettingsList entry for the row's state and tax label; it returns only a
        /// matching entry or throws, never null.
        /// </summary>
        private MargGSTR2Settings GetPurchaseRelatedDataFromMargFile(DataRow row)
        {
            try
            {
                // Only the exact text "Local", after trimming, counts as within state; any other
                // value, blank included, maps to "Outside State".
                string state = "Local".Equals(row["LocalOrCentral"].ToString().Trim()) ? "Within State" : "Outside State";
                // Label used when no positive rate is found in the map, so a zero-rated row looks
                // for settings carrying this label.
                string taxRate = "Tax - 0%";

                decimal.TryParse(row["CGST_%age"].ToString(), out decimal cgstRate);
                decimal.TryParse(row["SGST_%age"].ToString(), out decimal sgstRate);
                decimal.TryParse(row["IGST_%age"].ToString(), out decimal igstRate);
                decimal.TryParse(row["Cess"].ToString(), out decimal cessRate);

                decimal.TryParse(row["CGST_%age_Amount"].ToString(), out decimal cgstTaxValue);
                decimal.TryParse(row["SGST_%age_Amount"].ToString(), out decimal sgstTaxValue);
                decimal.TryParse(row["IGST_%age_Amount"].ToString(), out decimal igstTaxValue);


                cgstRate = cgstRate * 2;
                sgstRate = sgstRate * 2;

                
                List<decimal> rates = new List<decimal>();
                rates.Add(cgstRate);
                rates.Add(sgstRate);
                rates.Add(igstRate);

                Dictionary<decimal, string> gstRatesMap = new GstRateUtility().GetTaxRatesMap();


                // The first positive rate found in the map wins, checked in the order CGST, SGST,
                // IGST. Example: CGST 9 and SGST 9 both become 18, so the label for 18 is used; an
                // IGST-only row with 12 uses the label for 12.
                foreach (decimal rate in rates)
                {
                    if (rate > 0 && gstRatesMap.ContainsKey(rate))
                    {
                        taxRate = gstRatesMap[rate];
                        break;
                    }
                }


                // The first entry matching both state and label is returned; later entries with
                // the same pair are never reached.
                foreach (MargGSTR2Settings margGSTR2Settings in MargDataSettings.MargSettingsList)
                {


                    if (state.Equals(margGSTR2Settings.StateName) && taxRate.Equals(margGSTR2Settings.TaxRate))
                    {
                        return margGSTR2Settings;
                    }
                }

                // No entry for the pair throws, which ends the whole Load click.
                throw new Exception("Marg Settings are missing for State: " + state + " and TaxRate: " + taxRate);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting purchase related data from marg file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// A row with a blank S.No continues the invoice of the row before it, so its eight
        /// invoice-level cells are copied from that row as text. When the first row processed has a
        /// blank S.No, prevRow is still null at this point.
        /// </summary>
        private void SetBlankRowValuesFromPrevRow(DataRow row, DataRow prevRow)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(row["S.No"].ToString()))
                {
                    row["S.No"] = prevRow["S.No"].ToString();
                    row["Desc"] = prevRow["Desc"].ToString();
                    row["GSTIN"] = prevRow["GSTIN"].ToString();
                    row["Invoice Date"] = prevRow["Invoice Date"].ToString();
                    row["Invoice No."] = prevRow["Invoice No."].ToString();
                    row["Invoice Value"] = prevRow["Invoice Value"].ToString();
                    row["LocalOrCentral"] = prevRow["LocalOrCentral"].ToString();
                    row["Invoice Type"] = prevRow["Invoice Type"].ToString();
                }
            }
            catch(Exception ex)
            {
                _logger.Error("Exception while setting blank row values from prev row. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Walks the reshaped table row by row, skipping or stopping at section heading rows, and
        /// merges every data row into the PurchaseEntity for its invoice. Each row adds its taxable
        /// amount to a purchase ledger, its GST amounts to tax entries and its mapped columns to
        /// the entity's fields.
        /// </summary>
        private void PopulatePurchaseListFromMargDataTable(DataTable margdt, List<PurchaseEntity> purchaseEntities)
        {

            try
            {
                DataRow prevRow = null;

                int rowNo = 0;
                bool includeExemptedRecords = false;
                // Only the first settings entry's IncludeExemptedRecords counts; without settings
                // the flag stays false.
                if (this.MargDataSettings != null && this.MargDataSettings.MargSettingsList != null && this.MargDataSettings.MargSettingsList.Any())
                {
                    includeExemptedRecords = this.MargDataSettings.MargSettingsList[0].IncludeExemptedRecords;
                }

                foreach (DataRow row in margdt.Rows)
                {
                    _logger.Info($"Row no: {++rowNo}");
                    bool rowExists = false;
                    // The first cell marks section heading rows; the checks below use ordinal,
                    // case-sensitive Contains except where OrdinalIgnoreCase is passed.
                    string value = row[0].ToString();

                    // Rows whose first cell holds one of these B2B or B2C markers are skipped
                    // outright and do not become prevRow.
                    if (!value.Contains("B2B") && !value.Contains("B2C (Large) Invoice") && !value.Contains(" B2C (Small) Invoice"))
                    {  
                        // Without exempted records, an Import of Goods heading ends the walk, so
                        // no row after it is read.
                        if (!includeExemptedRecords && value.Contains("Import of Goods Invoices"))
                        {
                            break;
                        }
                        // With exempted records, the Import of Goods, Import of Services and Nil
                        // rated heading rows themselves are skipped while the rows under them are
                        // still processed, and an ITC Reversal heading ends the walk.
                        if (includeExemptedRecords && value.Contains("Import of Goods Invoices"))
                        {
                            continue;
                        }
                        if (includeExemptedRecords && value.Contains("Import of Services Invoices"))
                        {
                            continue;
                        }
                        if (includeExemptedRecords && value.Contains("Nil rated", StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                        if (includeExemptedRecords && value.Contains("ITC Reversal", StringComparison.OrdinalIgnoreCase))
                        {
                            break;
                        }

                        // This must come before the grouping search, because a continuation row
                        // gets its Invoice No. here.
                        this.SetBlankRowValuesFromPrevRow(row, prevRow);

                        PurchaseEntity purchaseEntity = new PurchaseEntity();


                        // Rows are grouped by the row's "Invoice No." text, compared exactly with
                        // the InvoiceNumber of entities already built; the search is linear over
                        // the list.
                        foreach (PurchaseEntity tempPurchaseEntity in purchaseEntities)
                        {
                            if (tempPurchaseEntity.InvoiceNumber.Equals(row["Invoice No."].ToString()))
                            {
                                rowExists = true;
                                purchaseEntity = tempPurchaseEntity;
                                break;
                            }
                        }

                        // Both lookups can throw for an unknown rate or a missing settings entry,
                        // and either exception stops the whole build.
                        var gstLedgers = this.GetGstLedgersFromMargFile(row);

                        MargGSTR2Settings margGSTR2Settings = this.GetPurchaseRelatedDataFromMargFile(row);

                        if (margGSTR2Settings != null)
                        {
                            // The first row of an invoice sets its VoucherType; later rows leave
                            // it unchanged.
                            if (string.IsNullOrWhiteSpace(purchaseEntity.VoucherType))
                            {
                                purchaseEntity.VoucherType = margGSTR2Settings.VoucherType;
                            }

                            decimal.TryParse(row["Taxable Amount"].ToString(), out decimal taxableAmount);
                            // The invoice's total is its Invoice Value, which every row of the invoice carries.
                            decimal.TryParse(row["Invoice Value"].ToString(), out decimal invoiceValue);
                            purchaseEntity.TotalAmount = invoiceValue;
                            bool isLedgerExist = false;
                            // Taxable amounts are summed per purchase ledger name. Example: two
                            // rows of 100 and 50 on the same ledger give one ledger of 150; a
                            // third row of 30 on another ledger adds a second entry.
                            foreach (var purchaseLedgerEntity in purchaseEntity.PurchaseLedgerEntities)
                            {
                                if (purchaseLedgerEntity.PurchaseLedgerName != null &&
                                    purchaseLedgerEntity.PurchaseLedgerName.Equals(margGSTR2Settings.PurchaseLedger))
                                {
                                    isLedgerExist = true;
                                    purchaseLedgerEntity.Amount += taxableAmount;
                                    break;
                                }
                            }

                            if (!isLedgerExist)
                            {
                                purchaseEntity.PurchaseLedgerEntities.Add(new PurchaseLedgerEntity(margGSTR2Settings.PurchaseLedger, taxableAmount));
                            }
                            // When the first settings entry has IsCommonSupplier, the Load handler
                            // cleared the supplier box, so no Supplier_Name mapping exists to
                            // overwrite this name below.
                            if (margGSTR2Settings.IsCommonSupplier)
                            {
                                purchaseEntity.SupplierName = margGSTR2Settings.SupplierName;
                            }

                        }

                        // One TaxEntity per ledger tuple; for CGST and SGST it carries the doubled
                        // rate together with the single share of tax.
                        List<TaxEntity> taxEntities = new List<TaxEntity>();

                        foreach (var (gstRate, totalTax, ledger) in gstLedgers)
                        {
                            TaxEntity taxEntity = new TaxEntity();
                            taxEntity.TaxRate = gstRate;
                            taxEntity.TaxName = ledger;
                            taxEntity.TaxAmount = totalTax;
                            taxEntities.Add(taxEntity);
                           

                        }

                        // Taxes are merged by ledger name, adding amounts and keeping the rate of
                        // the first entry. Example: CGST 45 from one row and 15 from the next on
                        // the same ledger give one entry of 60.
                        foreach(TaxEntity taxEntity in taxEntities)
                        {
                            bool taxExists = false;
                            foreach(TaxEntity tempTaxEntity in purchaseEntity.TaxEntities)
                            {
                                if(tempTaxEntity.TaxName != null && tempTaxEntity.TaxName.Equals(taxEntity.TaxName))
                                {
                                    taxExists = true;
                                    tempTaxEntity.TaxAmount += taxEntity.TaxAmount;
                                    break;
                                }
                            }
                            if (!taxExists)
                            {
                                purchaseEntity.TaxEntities.Add(taxEntity);
                            }
                        }

                        // Copies mapped columns into the entity; tokens naming a column absent
                        // from the table are ignored, and for each single-value field the last
                        // present column in the list wins.
                        foreach (string key in MargFieldMappingMap.Keys)
                        {
                            string columnValues = MargFieldMappingMap[key];
                            if (!string.IsNullOrWhiteSpace(columnValues))
                            {

                                foreach (string column in columnValues.Split(','))
                                {
                                    if (!string.IsNullOrWhiteSpace(column))
                                    {

                                        if (margdt.Columns.Contains(column))
                                        {
                                            switch (key)
                                            {
                                                case "Voucher_Type":
                                                    purchaseEntity.VoucherType = row[column].ToString();
                                                    break;
                                                case "Invoice_Date":
                                                    // Text is parsed with the current culture;
                                                    // unparsable text throws FormatException and DBNull
                                                    // throws InvalidCastException, either of which ends
                                                    // the build.
                                                    purchaseEntity.InvoiceDate = Convert.ToDateTime(row[column]);
                                                    break;
                                                case "Invoice_Number":
                                                    purchaseEntity.InvoiceNumber = row[column].ToString();
                                                    break;
                                                case "Supplier_Name":
                                                    purchaseEntity.SupplierName = row[column].ToString();
                                                    break;
                                                case "Supplier_GSTIN":
                                                    purchaseEntity.SupplierGstIn = row[column].ToString();
                                                    break;
                                                case "Place_of_Supply":
                                                    purchaseEntity.PlaceOfSupply = row[column].ToString();
                                                    break;
                                                case "Narration":
                                                    // Narration is appended with no separator, across
                                                    // its mapped columns and across every row of the
                                                    // invoice. Example: "Desc,GSTIN" mapped over two
                                                    // rows gives four texts run together.
                                                    purchaseEntity.Narration += row[column].ToString();
                                                    break;
                                            }

                                        }
                                    }
                                }
                            }
                        }

                        // A reused entity is already in the list, so only a new one is added.
                        if (!rowExists)
                        {
                            purchaseEntities.Add(purchaseEntity);
                        }

                        // Only processed rows become prevRow; heading rows skipped above never
                        // replace it.
                        prevRow = row;

                    }
                }

            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating purchase entities from marg dt. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Rebuilds the map from scratch on each call; a key repeated in the list keeps the last
        /// column list given for it.
        /// </summary>
        private void LoadMargFieldMappingMap()
        {
            try
            {
                this.MargFieldMappingMap = new Dictionary<string, string>();
                
                foreach (MargFieldMapping margFieldMapping in this.MargDataSettings.MargFieldMappingList)
                {
                    this.MargFieldMappingMap[margFieldMapping.PririRaColumnName] =margFieldMapping.MargColumnName;
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while loading marg field mapping map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }


        /// <summary>
        /// Reads the report file into a table by its extension and reshapes its header through
        /// ProcessMargGstr2DataTable; the extension test is case-insensitive through ToUpper.
        /// </summary>
        private DataTable GetDataTableForMargFile()
        {
            try
            {
                // A missing extension is only logged; it then matches no case below.
                var extension = Path.GetExtension(this.MargDataSettings.MargFileName);
                if (string.IsNullOrWhiteSpace(extension))
                {
                    this._logger.Info("File has invalid extension.");
                }

                DataTable result = null;
                // Any extension other than these three, including none, leaves result null and
                // skips the reshaping.
                switch (extension.ToUpper())
                {
                    case ".XLS":
                    case ".XLSX":
                        // Only the first table of the data set read from the workbook is used.
                        result = new ExcelDataHelper().ReadExcelDataV1(this.MargDataSettings.MargFileName, true).Tables[0];
                        this.ProcessMargGstr2DataTable(result);
                        break;
                    case ".CSV":
                        result = new CsvDataHelper().ReadExcelData(this.MargDataSettings.MargFileName);
                        this.ProcessMargGstr2DataTable(result);
                        break;
                }

                return result;

            }
            catch(Exception ex)
            {
                _logger.Error("Exception while getting datatable for marg file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Turns the six combo boxes' selections into mappings, stores them in MargDataSettings and
        /// replaces the company's saved mappings with them; a box with no selection contributes no
        /// mapping.
        /// </summary>
        private void SaveMargFieldMapping()
        {
            try
            {
                List<MargFieldMapping> margFieldMappings = new List<MargFieldMapping>();
                

                if (this.cbInvoiceDate.SelectedItems != null && this.cbInvoiceDate.SelectedItems.Any())
                {
                    // Joined in SelectedItems order with commas and no spaces, matching the
                    // Split(',') in PopulateMargFields and PopulatePurchaseListFromMargDataTable.
                    // Example: selecting "Invoice No." then "Desc" saves "Invoice No.,Desc".
                    var values = this.cbInvoiceDate.SelectedItems.Select(v => v.ToString()).ToList();

                    margFieldMappings.Add(new MargFieldMapping("Invoice_Date", string.Join(",", values)));
                }

                if (this.cbInvoiceNumber.SelectedItems != null && this.cbInvoiceNumber.SelectedItems.Any())
                {
                    var values = this.cbInvoiceNumber.SelectedItems.Select(v => v.ToString()).ToList();

                    margFieldMappings.Add(new MargFieldMapping("Invoice_Number", string.Join(",", values)));
                }

                if (this.cbSupplierName.SelectedItems != null && this.cbSupplierName.SelectedItems.Any())
                {
                    var values = this.cbSupplierName.SelectedItems.Select(v => v.ToString()).ToList();
                    margFieldMappings.Add(new MargFieldMapping("Supplier_Name", string.Join(",", values)));
                }

                if (this.cbSupplierGSTIN.SelectedItems != null && this.cbSupplierGSTIN.SelectedItems.Any())
                {
                    var values = this.cbSupplierGSTIN.SelectedItems.Select(v => v.ToString()).ToList();
                    margFieldMappings.Add(new MargFieldMapping("Supplier_GSTIN", string.Join(",", values)));
                }

                if (this.cbPlaceOfSupply.SelectedItems != null && this.cbPlaceOfSupply.SelectedItems.Any())
                {
                    var values = this.cbPlaceOfSupply.SelectedItems.Select(v => v.ToString()).ToList();
                    margFieldMappings.Add(new MargFieldMapping("Place_of_Supply", string.Join(",", values)));
                }

                if (this.cbNarration.SelectedItems != null && this.cbNarration.SelectedItems.Any())
                {
                    var values = this.cbNarration.SelectedItems.Select(v => v.ToString()).ToList();
                    margFieldMappings.Add(new MargFieldMapping("Narration", string.Join(",", values)));
                }

                // LoadMargFieldMappingMap reads this in-memory list, not the stored copy, when
                // building the purchase list for this click.
                this.MargDataSettings.MargFieldMappingList = margFieldMappings;

                //Save in Settings
                IUIHelper helper = new UIHelper();
                // Deleting first makes the new list replace the company's saved mappings rather
                // than add to them; the Windows account name from Environment.UserName is passed
                // with the new entries.
                helper.DeleteMargGSTR2FieldMappings(this.CompanyId);
                helper.AddMargGSTR2FieldMapping(this.CompanyId, margFieldMappings, Environment.UserName);

            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving marg field mappings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Default mappings used when the company has none saved; only Supplier_Name,
        /// Invoice_Number, Invoice_Date and Supplier_GSTIN match a combo box in PopulateMargFields,
        /// and Place_of_Supply and Narration get no default.
        /// </summary>
        private List<MargFieldMapping> GetDefaultMargFieldMappings()
        {
            try
            {
                List<MargFieldMapping> margFieldMappings = new List<MargFieldMapping>();

                margFieldMappings.Add(new MargFieldMapping("Supplier_Name", "Desc"));
                margFieldMappings.Add(new MargFieldMapping("Invoice_Number", "Invoice No."));
                margFieldMappings.Add(new MargFieldMapping("Invoice_Date", "Invoice Date"));
                margFieldMappings.Add(new MargFieldMapping("Order_Id", "Invoice No."));
                margFieldMappings.Add(new MargFieldMapping("Inventory_Qty", "Quantity"));
                margFieldMappings.Add(new MargFieldMapping("Order_Date", "Invoice Date"));
                margFieldMappings.Add(new MargFieldMapping("Inventory_Amount", "Taxable Amount"));
                margFieldMappings.Add(new MargFieldMapping("Supplier_GSTIN", "GSTIN"));
                return margFieldMappings;
                  

            }
            catch(Exception ex)
            {
                _logger.Error("Exception while getting default marg field mappings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        #endregion

    }
}
