/*
 * Lets a user choose which columns of a GSTR1 spreadsheet feed each invoice field, stores that
 * choice per company, and turns the sheet into sales vouchers for review. When the form loads, the
 * column names of the table given to the constructor fill the shared Columns list. The six field
 * combos bind to that list, and the saved or default selections are applied. The Load button
 * checks the company, saves the selections into MargDataSettings and storage, then rereads and
 * reshapes the file. It builds a field map from the saved list and walks the rows, folding them
 * into SalesEntity objects with sales and GST ledger lines. The save must come before the map is
 * built, because the map is read from the list the save writes.
 */
using BusinessEntity;
using BusinessEntity.ECommerce.Marg;
using BusinessEntity.Interface;
using BusinessEntity.QuickBooks;
using JaldeTix.ECommerce;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using JaldeTix.Utility;
using ExcelDataUtility;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Utility;
using Utility.Interface;

namespace JaldeTix.ECommerce.Marg.GSTR1
{
    /// <summary>
    /// Maps GSTR1 sheet columns to invoice fields for one company. It then turns the sheet rows
    /// into sales vouchers with sales and GST ledger lines.
    /// </summary>
    public class MargGstr1FieldMappingForm : Form
    {
        #region Data Attribute

        /// <summary>
        /// Supplies CompanyId in the constructor and is passed on unchanged to SalesForm.
        /// </summary>
        IEntityMetadata EntityMetadata;
        /// <summary>
        /// Not read in this class except to be handed to SalesForm.
        /// </summary>
        IFileUtility FileUtility;
        /// <summary>
        /// Used for the company check and handed to SalesForm. Loading and saving the mapping each
        /// create their own UIHelper instead of using this instance.
        /// </summary>
        IUIHelper UiHelper;
        /// <summary>
        /// Backs all six combos. Form load appends the constructor table's column names, and
        /// ProcessMargGstr1DataTable appends the reshaped names to this same list, so entries
        /// accumulate rather than being replaced.
        /// </summary>
        private List<string> Columns { get; set; } = new List<string>();
        /// <summary>
        /// Key under which the mapping is read, deleted and re-added. It is fixed at construction
        /// from EntityMetadata.Company.
        /// </summary>
        public Guid CompanyId { get; }
        /// <summary>
        /// Maps a field key to a comma-joined list of sheet column names. It is null until
        /// LoadMargFieldMappingMap runs and is rebuilt on each call, so the row walk must not run
        /// before it.
        /// </summary>
        private Dictionary<string, string> MargFieldMappingMap;
        /// <summary>
        /// Shared settings: the file name to read, the per-state sales settings in
        /// MargSettingsList, the GST ledger settings and the field mapping list.
        /// SaveMargFieldMapping replaces the mapping list before any rows are processed.
        /// </summary>
        private MargGSTR1DataSettings MargDataSettings { get; set; }

        /// <summary>
        /// Only its column names are used, to fill the combos. The rows that become sales come from
        /// rereading the file named in the settings.
        /// </summary>
        private DataTable MargDataTable { get; set; }

        /// <summary>
        /// Logger named after this form's type. Every catch block below writes to it before
        /// rethrowing or showing a message.
        /// </summary>
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


        #endregion

        #region Constructor         

        /// <summary>
        /// entityMetadata must carry a Company, since CompanyId is taken from it here.
        /// </summary>
        public MargGstr1FieldMappingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, MargGSTR1DataSettings margDataSettings, DataTable margDataTable)
        {
            EntityMetadata = entityMetadata;
            FileUtility = fileUtility;
            UiHelper = uiHelper;
            CompanyId = EntityMetadata.Company.Guid;
            MargDataSettings = margDataSettings;
            MargDataTable = margDataTable;
            // Creates the controls and hooks up the Load and button events. The fields above are
            // already set by then, so handlers that run later can rely on them.
            InitializeComponent();
        }
        #endregion

        #region - Object Event -

        /// <summary>
        /// Reshapes the raw sheet in place. It builds column names from the header rows, drops the
        /// leading rows and the first column, and appends the names to Columns.
        /// </summary>
        private void ProcessMargGstr1DataTable(DataTable result)
        {
            try
            {
                // Sheets with at least six rows are treated as having four leading rows and a
                // two-row header at indexes 4 and 5. Shorter sheets use row 0 directly as the
                // header.
                if (result.Rows.Count >= 6)
                {
                    // The count is taken before any column is removed, so the merge also covers
                    // the raw sheet's first column.
                    int colCount = result.Columns.Count;

                    // These are live DataRow references into the table, so writing to firstRow
                    // changes the table itself. That row later becomes the source of column names.
                    DataRow firstRow = result.Rows[4];
                    DataRow secondRow = result.Rows[5];

                    // Merges the two header rows into one name per column. A blank top cell
                    // borrows the previous column's name, which may already be merged. For
                    // example, "CGST" over "%age", then blank over "Amount", gives "CGST_%age" and
                    // then "CGST_%age_Amount". Those are the exact names the GST readers below
                    // look up.
                    for (var j = 0; j < colCount; j++)
                    {
                        // A column blank in both header rows is only logged. Its header cell stays
                        // as it was and processing continues.
                        if (string.IsNullOrWhiteSpace(firstRow[j].ToString()) && string.IsNullOrWhiteSpace(secondRow[j].ToString()))
                        {
                            _logger.Warn(string.Format("{0} column header is blank.", (j + 1)));
                        }
                        else if (!string.IsNullOrWhiteSpace(secondRow[j].ToString()))
                        {
                            // Reached only when the lower cell has text. A top cell with text over
                            // a blank lower cell matches neither branch and keeps its single-row
                            // name, for example "Invoice No.".
                            if (!string.IsNullOrWhiteSpace(firstRow[j].ToString()))
                            {
                                firstRow[j] = firstRow[j]?.ToString() + "_" + secondRow[j].ToString();
                            }
                            else
                            {
                                // firstRow[j - 1] has already been rewritten by the previous pass,
                                // so names chain rather than taking the raw top cell.
                                firstRow[j] = firstRow[(j - 1)]?.ToString() + "_" + secondRow[j].ToString();
                            }
                        }
                    }

                    //Delete unwanted rows from temp table
                    for (int i = 0; i < 4; i++)
                    {
                        // The index is always 0, because each removal shifts the remaining rows up
                        // by one. Removing indexes 0 to 3 in turn would skip rows.
                        result.Rows.RemoveAt(0);
                    }

                    // After the four deletions, the merged header sits at index 0 and the
                    // sub-header row at index 1.
                    result.Rows.RemoveAt(1);
                }

                // This also covers sheets with fewer than six rows, whose row 0 is taken as the
                // header unchanged. An empty table keeps all its columns, and no names are added.
                if (result.Rows.Count > 0)
                {
                    // Delete blank column S.No field
                    result.Columns.RemoveAt(0);
                    // Header cells become column names. A repeated name makes DataTable throw
                    // DuplicateNameException.
                    var columns = result.Rows[0];

                    // Renaming inside the loop is allowed because only ColumnName changes, not the
                    // collection. Each header cell is read through the DataColumn indexer, so it
                    // comes from the column being renamed.
                    foreach (DataColumn dataColumn in result.Columns)
                    {
                        dataColumn.ColumnName = columns[dataColumn].ToString();
                        // Names are appended to the list that already holds the names added at
                        // form load.
                        Columns.Add(dataColumn.ColumnName);
                    }

                    //Give name to "LocalOrCentral"
                    if (result.Columns.Count > 6)
                    {
                        // Column 6 is renamed whatever its header says. After column 0 is dropped,
                        // that is the sheet's eighth column. GetSalesRelatedDataFromMargFile reads
                        // this name and compares its value to "Local".
                        result.Columns[6].ColumnName = "LocalOrCentral";
                        Columns[6] = "LocalOrCentral";
                    }

                    //Delete the header columns row
                    result.Rows.RemoveAt(0);
                }
            }
            catch (Exception ex)
            {
                // Each catch in this class logs and rethrows. One failure is therefore logged once
                // per method on the call chain before the outermost handler reports it.
                _logger.Error("Exception while processing marg gstr1 datatable. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Copies the column names of the table passed to the constructor, in column order,
        /// appending them to Columns. A second call would add every name again.
        /// </summary>
        private void SetInputFileColumnNames()
        {
            try
            {
                foreach (DataColumn dc in MargDataTable.Columns)
                {
                    Columns.Add(dc.ColumnName);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting marg sheet input column names. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Handler for the form's Load event, subscribed in InitializeComponent.
        /// </summary>
        private void MargFieldMappingForm_Load(object sender, EventArgs e)
        {
            try
            {
                //Populate combo boxes
                SetInputFileColumnNames();
                // The column list is filled before binding, because List<string> raises no change
                // notifications. The saved selections are applied after binding, because they are
                // matched against the bound display items.
                BindComboBoxToColumns(this.cbInvoiceDate);
                BindComboBoxToColumns(this.cbInvoiceNumber);
                BindComboBoxToColumns(this.cbCustomerName);
                BindComboBoxToColumns(this.cbCustomerGSTIN);
                BindComboBoxToColumns(this.cbPlaceOfSupply);
                BindComboBoxToColumns(this.cbNarration);
                PopulateMargFields();
                EnableCustomerNameControl();

            }
            catch (Exception ex)
            {
                // Any failure while filling or preselecting the combos logs the details and closes
                // the form. The Load button is never reached with half-populated combos.
                string message = "Exception while loading the marg integration questionnaire Form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
                this.Close();

            }

        }

        /// <summary>
        /// Only the first MargSettingsList entry's flag is checked here. The row walk, by contrast,
        /// checks the flag of whichever settings row each sheet row matches.
        /// </summary>
        private void EnableCustomerNameControl()
        {
            try
            {
                // Runs after PopulateMargFields, so with a common customer any saved customer-name
                // selection is cleared. An empty selection means no Customer_Name mapping is
                // saved.
                if (MargDataSettings != null && MargDataSettings.MargSettingsList != null && MargDataSettings.MargSettingsList.Any() && MargDataSettings.MargSettingsList[0].IsCommonCustomer)
                {
                    cbCustomerName.Enabled = false;
                    cbCustomerName.SelectedItems.Clear();
                }

            }
            catch (Exception ex)
            {
                _logger.Error("Exception while enabling customer name text box. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Preselects the combos from the company's saved mapping, or from the defaults when none
        /// is saved.
        /// </summary>
        private void PopulateMargFields()
        {
            try
            {

                // A separate UIHelper is created here rather than using the injected UiHelper.
                IUIHelper uiHelper = new UIHelper();
                // Returns this company's stored mappings. Each has a field key and a comma-joined
                // list of sheet column names.
                var margFieldMapping = uiHelper.GetMargGSTR1FieldMappings(CompanyId);

                // Defaults apply only when nothing at all is saved for the company. A partially
                // saved mapping is used as it is.
                if (margFieldMapping == null || !margFieldMapping.Any())
                {
                    _logger.Info("Marg Field Mappings is null.Populate it using default settings.");
                    margFieldMapping = GetDefaultMargFieldMappings();
                }

                foreach (var m in margFieldMapping)
                {
                    var margColumnString = m.MargColumnName;

                    if (string.IsNullOrWhiteSpace(margColumnString))
                        continue;

                    // Each name must match a combo item exactly and case-sensitively. Names not in
                    // the current file's columns are dropped without notice.
                    var margColumnNames = margColumnString.Split(',');

                    // Every case below does the same work for one combo. For each saved name it
                    // scans that combo's display items and selects the first item whose text
                    // equals the name.
                    switch (m.PririRaColumnName)
                    {
                        case "Invoice_Date":
                            foreach (string col in margColumnNames)
                            {
                                foreach (object selectedItem in this.cbInvoiceDate.DropDownListView.View.DisplayItems)
                                {
                                    if (selectedItem.ToString().Equals(col))
                                    {
                                        this.cbInvoiceDate.SelectedItems.Add(selectedItem);
                                        // Stops at the first equal item, so a name that appears
                                        // twice in Columns is selected once for each time it
                                        // appears in the saved string.
                                        break;
                                    }

                                }
                            }
                            break;

                        case "Invoice_Number":
                            foreach (string col in margColumnNames)
                            {
                                foreach (object selectedItem in this.cbInvoiceNumber.DropDownListView.View.DisplayItems)
                                {
                                    if (selectedItem.ToString().Equals(col))
                                    {
                                        this.cbInvoiceNumber.SelectedItems.Add(selectedItem);
                                        break;
                                    }

                                }
                            }
                            break;


                        case "Customer_Name":
                            foreach (string col in margColumnNames)
                            {
                                foreach (object selectedItem in this.cbCustomerName.DropDownListView.View.DisplayItems)
                                {
                                    if (selectedItem.ToString().Equals(col))
                                    {
                                        this.cbCustomerName.SelectedItems.Add(selectedItem);
                                        break;
                                    }

                                }
                            }
                            break;

                        case "Customer_GSTIN":
                            foreach (string col in margColumnNames)
                            {
                                foreach (object selectedItem in this.cbCustomerGSTIN.DropDownListView.View.DisplayItems)
                                {
                                    if (selectedItem.ToString().Equals(col))
                                    {
                                        this.cbCustomerGSTIN.SelectedItems.Add(selectedItem);
                                        break;
                                    }

                                }
                            }
                            break;

                        // The defaults contain no Place_of_Supply or Narration key, so on first
                        // use these two combos start empty.
                        case "Place_of_Supply":
                            foreach (string col in margColumnNames)
                            {
                                foreach (object selectedItem in this.cbPlaceOfSupply.DropDownListView.View.DisplayItems)
                                {
                                    if (selectedItem.ToString().Equals(col))
                                    {
                                        this.cbPlaceOfSupply.SelectedItems.Add(selectedItem);
                                        break;
                                    }

                                }
                            }
                            break;


                        case "Narration":
                            foreach (string col in margColumnNames)
                            {
                                foreach (object selectedItem in this.cbNarration.DropDownListView.View.DisplayItems)
                                {
                                    if (selectedItem.ToString().Equals(col))
                                    {
                                        this.cbNarration.SelectedItems.Add(selectedItem);
                                        break;
                                    }

                                }
                            }
                            break;


                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating marg fields. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void BindComboBoxToColumns(Syncfusion.WinForms.ListView.SfComboBox comboBox)
        {
            try
            {
                // All six combos share the same Columns list as their data source.
                comboBox.DataSource = this.Columns;
                // Token display lets several selected columns show at once. SaveMargFieldMapping
                // later joins them with commas.
                comboBox.EnableToken = true;
                // The DropDownList style rules out typed values, so every selection is one of the
                // bound column names.
                comboBox.DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDownList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while binf combo box columns. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// The Load button handler passes true, both for the company-mismatch text and for caught
        /// exceptions. Other callers use the default.
        /// </summary>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                // Without the flag, the user sees only the generic text. The details go only to
                // the log.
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



        #endregion

        #region Button Events

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                // Only closes this form. No selections are saved.
                this.Close();
            }
            catch (Exception ex)
            {
                string message = "Exception while closing the form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                // Delegates to the injected UiHelper. An exception goes up to the Load handler,
                // which shows its details.
                return this.UiHelper.IsTallyAndPririRaCompanyMatch();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }



        /// <summary>
        /// Each step depends on the one before: the sales are built from the mapping just saved,
        /// and the review form gets the list those steps produce.
        /// </summary>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            try
            {
                // The company check runs before anything is saved or read.
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.",true);
                    // Returns with the form still open and nothing saved, so the user can refresh
                    // the company and press Load again.
                    return;
                }
                    

                //Save integration filed mapping
                SaveMargFieldMapping();

                //Get the sales entities
                List<SalesEntity> allsales = GetSalesEntities(this.MargDataSettings);

                //Show the user all entries
                SalesForm salesForm = new SalesForm(this.FileUtility, this.UiHelper, this.EntityMetadata, allsales);
                // The review form is opened non-modally, then this form closes.
                salesForm.Show();
                // Reached only after the sales list is built. On any earlier exception this form
                // stays open.
                this.Close();
            }
            catch (Exception ex)
            {

                // Failures from saving, reading or converting all end here. The mapping is saved
                // before the file is read, so a later failure still leaves the new mapping stored
                // even though no sales are shown.
                string message = "Exception while handling Load button click event. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message, true);
            }
        }
        #endregion

        #region Private Medhods

        /// <summary>
        /// Builds one sale per invoice number from the sheet, using the mapping just saved.
        /// </summary>
        private List<BusinessEntity.QuickBooks.SalesEntity> GetSalesEntities(MargGSTR1DataSettings margGSTR1Settings)
        {
            try
            {
                // Filled in place by PopulateSalesListFromMargDataTable, with one entry per
                // distinct value of the Invoice No. column.
                List<BusinessEntity.QuickBooks.SalesEntity> salesEntities = new List<BusinessEntity.QuickBooks.SalesEntity>();

                // The file is read again from MargFileName rather than reusing the table given to
                // the constructor. The map is loaded after SaveMargFieldMapping, so it reflects
                // the current selections.
                var dataTable = GetDataTableForMargFile();

                //Load Marg Field Mapping Map
                LoadMargFieldMappingMap();

                //Populate sales data
                PopulateSalesListFromMargDataTable(dataTable, salesEntities);

                // When the walk stops at a section marker, only the invoices read before that
                // marker are returned.
                return salesEntities;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting sales entities. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }



        /// <summary>
        /// Appends GST ledger entries for one tax type to gstLedgers. It adds nothing when the rate
        /// is zero.
        /// </summary>
        void AddLedgerUsingMargGstLedgerSetting(string gstType, Dictionary<decimal, string> gstRatesMap, decimal gstRate,decimal gstTaxValue, List<(decimal Rate,decimal GstAmount,string LedgerName)> gstLedgers)
        {
            // Inputs come from GetGstLedgersFromMargFile. gstRate is the map key, already doubled
            // for CGST and SGST, and gstTaxValue is the amount as read.
            try
            {
                // A zero or unparsed rate adds no ledger for that GST type.
                if (gstRate > 0)
                {
                    if (gstRatesMap.ContainsKey(gstRate))
                    {
                        // The label for this rate is compared with the TaxRate of each GST ledger
                        // settings row.
                        var gstRateString = gstRatesMap[gstRate];
                        // A rate present in the map but mapped to a blank label adds nothing and
                        // raises no error.
                        if (!string.IsNullOrWhiteSpace(gstRateString))
                        {
                            // When the common-ledger flag is set, the rate comparison is bypassed
                            // and only the first settings row adds an entry. MargSettingsList must
                            // hold at least one item.
                            foreach (var settings in MargDataSettings.MargGstLedgerSettingsList)
                            {
                                //Check if the setting matches to the gstRateString or if the common ledger checkbox is checked
                                if (gstRateString.Equals(settings.TaxRate) || MargDataSettings.MargSettingsList[0].IsCommonGstLedger)
                                {

                                    // Only the three names passed by GetGstLedgersFromMargFile
                                    // match. Any other gstType adds nothing.
                                    switch (gstType)
                                    {
                                        case "CGST":
                                            // The ledger name comes from the settings row's CGST
                                            // value. The SGST and IGST cases take their own value
                                            // from the same row.
                                            gstLedgers.Add((Rate: gstRate,GstAmount:gstTaxValue, LedgerName: settings.CGST));
                                            break;

                                        case "SGST":
                                            gstLedgers.Add((Rate: gstRate, GstAmount: gstTaxValue, LedgerName: settings.SGST));
                                            break;

                                        case "IGST":
                                            gstLedgers.Add((Rate: gstRate, GstAmount: gstTaxValue, LedgerName: settings.IGST));
                                            break;
                                    }

                                    // Without the common flag the loop goes on, so every settings
                                    // row whose TaxRate equals the label adds its own entry. With
                                    // the flag, one entry comes from the first settings row.
                                    if (MargDataSettings.MargSettingsList[0].IsCommonGstLedger)
                                        break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A positive rate missing from the map fails the whole row. This runs
                        // before the sales-settings lookup, which would otherwise skip that rate.
                        throw new Exception(string.Format("No GST Rate Settings found for: Type: {0} - Rate : {1}", gstType, gstRate));
                    }

                }

            }
            catch (Exception ex)
            {
                _logger.Error("Exception while FindMargGstLedgerSetting. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Returns the CGST, SGST and IGST ledger entries for one row. Unparsable cells read as
        /// zero.
        /// </summary>
        private List<(decimal Rate, decimal GstAmount, string LedgerName)> GetGstLedgersFromMargFile(DataRow row)
        {
            try
            {
                // Holds at most one entry per GST type with a positive rate. There are more only
                // when several settings rows share a TaxRate label.
                List<(decimal Rate, decimal GstAmount, string LedgerName)> gstLedgers = new List<(decimal Rate, decimal GstAmount, string LedgerName)>();

                decimal cgstRate, sgstRate, igstRate, gstCess, cgstValue, sgstValue, igstValue, gstCessValue;


                // Each named column must exist, because the DataRow indexer throws for an unknown
                // name and that fails the whole load. A blank or non-numeric cell leaves zero.
                decimal.TryParse(row["CGST_%age"].ToString(), out cgstRate);
                decimal.TryParse(row["SGST_%age"].ToString(), out sgstRate);
                decimal.TryParse(row["IGST_%age"].ToString(), out igstRate);
                decimal.TryParse(row["Cess"].ToString(), out gstCess);

                decimal.TryParse(row["CGST_%age_Amount"].ToString(), out cgstValue);
                decimal.TryParse(row["SGST_%age_Amount"].ToString(), out sgstValue);
                decimal.TryParse(row["IGST_%age_Amount"].ToString(), out igstValue);
                decimal.TryParse(row["Cess"].ToString(), out gstCessValue);

                // The rate map is keyed by the total GST rate, so the half rates are doubled to
                // look it up. For example, CGST 9 becomes 18. The amounts stay as read.
                cgstRate = cgstRate * 2;
                sgstRate = sgstRate * 2;

                // The rate map is fetched anew for each row.
                GstRateUtility gstRateUtility = new GstRateUtility();

                var taxRatesMap = gstRateUtility.GetTaxRatesMap();

                // For example, CGST 9 with amount 45 and SGST 9 with amount 45 become two entries
                // at rate 18, each carrying 45. IGST 0 adds none.
                AddLedgerUsingMargGstLedgerSetting("CGST", taxRatesMap, cgstRate, cgstValue, gstLedgers);
                AddLedgerUsingMargGstLedgerSetting("SGST", taxRatesMap, sgstRate, sgstValue,gstLedgers);
                AddLedgerUsingMargGstLedgerSetting("IGST", taxRatesMap, igstRate, igstValue,gstLedgers);

                return gstLedgers;

            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting marg gst ledger settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Picks the sales settings row for this sheet row by state and tax rate.
        /// </summary>
        private MargGSTR1Settings GetSalesRelatedDataFromMargFile(DataRow row)
        {
            try
            {
                // Only the exact trimmed, case-sensitive value "Local" counts as within state.
                // Anything else, including blank, is treated as outside.
                var stateName = "Local".Equals(row["LocalOrCentral"].ToString().Trim()) ? "Within State" : "Outside State";
                var taxRate = "Tax - 0%";

                decimal cgstTaxRate, sgstTaxRate, igstTaxRate, taxCess, cgstValue, sgstValue, igstValue;

                decimal.TryParse(row["CGST_%age"].ToString(), out cgstTaxRate);
                decimal.TryParse(row["SGST_%age"].ToString(), out sgstTaxRate);
                decimal.TryParse(row["IGST_%age"].ToString(), out igstTaxRate);
                decimal.TryParse(row["Cess"].ToString(), out taxCess);

                decimal.TryParse(row["CGST_%age_Amount"].ToString(), out cgstValue);
                decimal.TryParse(row["SGST_%age_Amount"].ToString(), out sgstValue);
                decimal.TryParse(row["IGST_%age_Amount"].ToString(), out igstValue);

                // Doubled as in GetGstLedgersFromMargFile, so both methods look up the same total
                // rate.
                cgstTaxRate = cgstTaxRate * 2;
                sgstTaxRate = sgstTaxRate * 2;

                List<decimal> gstRateList = new List<decimal>();
                gstRateList.Add(cgstTaxRate);
                gstRateList.Add(sgstTaxRate);
                gstRateList.Add(igstTaxRate);

                GstRateUtility gstRateUtility = new GstRateUtility();

                var taxRatesMap = gstRateUtility.GetTaxRatesMap();

                // The first positive rate found in the map wins, checked in the order CGST, SGST,
                // IGST. If none is found, the tax rate stays "Tax - 0%".
                foreach (var rate in gstRateList)
                {
                    // For example, CGST 2.5 and SGST 2.5 double to 5 and 5. If the map holds 5,
                    // its label is taken from the CGST entry and the loop stops there.
                    if (rate > 0)
                    {
                        if (!taxRatesMap.ContainsKey(rate))
                            continue;

                        taxRate = taxRatesMap[rate];
                        break;

                    }
                }

                // Settings rows are tried in list order. When two rows share the same state and
                // rate, the earlier one is used.
                foreach (var settings in MargDataSettings.MargSettingsList)
                {
                    // string.Equals is ordinal and case-sensitive. The stored StateName must match
                    // "Within State" or "Outside State" exactly, and TaxRate must match the map
                    // label exactly.
                    if (stateName.Equals(settings.StateName) && taxRate.Equals(settings.TaxRate))
                        return settings;
                }
                // This method either returns the first settings row matching both state and tax
                // rate, or throws.
                throw new Exception("Marg Settings are missing for State: " + stateName + " and TaxRate: " + taxRate);

            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting sales related data from marg file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Only invoice-level columns are copied. Taxable Amount and the GST columns stay per row,
        /// which lets each continuation row add its own amounts to the sale.
        /// </summary>
        private void SetBlankRowValuesFromPrevRow(DataRow row, DataRow prevRow)
        {
            try
            {
                // Continuation rows take the invoice-level columns from the row above. All eight
                // columns named here must exist in the table.
                if (string.IsNullOrWhiteSpace(row["S.No"].ToString()))
                {
                    // The previous row may itself have been filled this way, so a run of
                    // continuation rows all inherit from the last row that had an S.No.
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
            catch (Exception ex)
            {
                _logger.Error("Exception while setting blank row values from prev row. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Walks the sheet rows in order. It skips headings, stops at the configured section and
        /// folds rows into sales.
        /// </summary>
        private void PopulateSalesListFromMargDataTable(DataTable margdt, List<SalesEntity> salesEntities)
        {
            try
            {
                // Holds the last processed row, which is the source for
                // SetBlankRowValuesFromPrevRow.
                DataRow prevRow = null;
                // Counts every row, including skipped headings, so the logged number is the row's
                // 1-based position in the reshaped table.
                int rowCounter = 0;

                // Stays false when there are no sales settings, which makes the first "Nil rated"
                // row the stop point.
                var includeExemptedRecords = false;

                if (MargDataSettings != null && MargDataSettings.MargSettingsList != null && MargDataSettings.MargSettingsList.Any())
                {
                    // The first settings entry alone decides this for the whole sheet.
                    includeExemptedRecords = MargDataSettings.MargSettingsList[0].IncludeExemptedRecords;
                }

                foreach (DataRow row in margdt.Rows)
                {

                    _logger.Info(string.Format("Start processing row number: {0}", ++rowCounter));

                    // Reset for each row. It becomes true when the row's invoice number matches a
                    // sale already in the list.
                    var isFieldFound = false;

                    // Column 0 here is the first column left after ProcessMargGstr1DataTable
                    // removed the sheet's own first column.
                    var firstCellValue = row[0].ToString();

                    // Rows whose first cell contains one of these texts are skipped entirely. They
                    // are not processed and they do not become prevRow. The small-invoice text is
                    // matched with its leading space.
                    if (!firstCellValue.Contains("B2B") && !firstCellValue.Contains("B2C (Large) Invoice") && !firstCellValue.Contains(" B2C (Small) Invoice"))
                    {
                        // Without exempted records, the first "Nil rated" row ends processing of
                        // all remaining rows.
                        if (!includeExemptedRecords && firstCellValue.Contains("Nil rated", System.StringComparison.OrdinalIgnoreCase))
                        {
                            // Leaves the loop entirely. No row below this one is read, including
                            // any later invoices.
                            break;
                        }

                        // This is false only for the "Nil rated" row itself when exempted records
                        // are included. That row is skipped and the rows after it are processed.
                        if (!includeExemptedRecords || !firstCellValue.Contains("Nil rated", System.StringComparison.OrdinalIgnoreCase))
                        {

                        // With exempted records included, the stop point moves from "Nil rated" to
                        // the first "Export Invoices" row.
                        if (includeExemptedRecords && firstCellValue.Contains("Export Invoices", System.StringComparison.OrdinalIgnoreCase))
                        {
                            break;
                        }

                        // Replaced below by the existing sale when its invoice number is already
                        // in the list.
                        SalesEntity sale = new SalesEntity();

                        // Continuation rows have a blank S.No. The first row that reaches here
                        // must have S.No filled, since prevRow is still null then.
                        SetBlankRowValuesFromPrevRow(row, prevRow);

                        //Check whether a sale record already exist in the sales entity list
                        foreach (var entity in salesEntities)
                        {
                            // Rows sharing an invoice number fold into one sale. The lookup reads
                            // the fixed "Invoice No." column, not the mapped one. Each stored sale
                            // must already have InvoiceNumber set, because Equals is called on it.
                            if (entity.InvoiceNumber.Equals(row["Invoice No."].ToString()))
                            {
                                isFieldFound = true;
                                sale = entity;
                                break;
                            }
                        }

                        // The invoice's total is its Invoice Value, which every row of the invoice carries.
                        decimal.TryParse(row["Invoice Value"].ToString(), out decimal invoiceValue);
                        // Reassigned on every row of the invoice, so the last row's value stands.
                        // A blank or non-numeric cell sets it to zero.
                        sale.TotalAmount = invoiceValue;

                        //Get the GST settings from Marg file
                        var margGstLedgerSettings = GetGstLedgersFromMargFile(row);

                        //Get Sales related settings from Marg file
                        var margSettings = GetSalesRelatedDataFromMargFile(row);

                        //Populate some values in sale record based on the margSettings not already populated  
                        if (margSettings != null)
                        {
                            // Only the first row of an invoice sets the voucher type.
                            if (string.IsNullOrWhiteSpace(sale.VoucherType))
                            {
                                sale.VoucherType = margSettings.VoucherType;
                            }

                            //Add Marg settings Sales Ledger entries to sales record
                            decimal taxableAmount;
                            // A blank or non-numeric Taxable Amount contributes zero to the sales
                            // line.
                            taxableAmount = default(decimal);
                            decimal.TryParse(row["Taxable Amount"].ToString(), out taxableAmount);

                            var isSameSalesLedgerExists = false;
                            // One sales line per ledger name. Taxable amounts of rows that hit the
                            // same ledger are summed, e.g. 100 + 250 gives 350.
                            foreach(var salesLedger in sale.SalesLedgerEntities)
                            {
                                // A line whose name is null is never matched. A null SalesLedger
                                // in settings therefore adds a new line for every row.
                                if(salesLedger.SalesLedgerName !=null && salesLedger.SalesLedgerName.Equals(margSettings.SalesLedger))
                                {
                                    isSameSalesLedgerExists = true;
                                    salesLedger.Amount = salesLedger.Amount + taxableAmount;
                                    break;
                                }
                            }

                            if(!isSameSalesLedgerExists)
                                sale.SalesLedgerEntities.Add(new SalesLedgerEntity(margSettings.SalesLedger, taxableAmount));
                            
                            // The common customer is set before the mapping loop, so a mapped
                            // Customer_Name column still replaces it.
                            if (margSettings.IsCommonCustomer)
                            {
                                sale.CustomerName = margSettings.CustomerName;
                            }
                        }

                        // A fresh list for each row, built from the ledger tuples before they are
                        // merged into the sale.
                        List<TaxEntity> taxEntities = new List<TaxEntity>();

                        foreach (var gst in margGstLedgerSettings)
                        {
                            var taxRate = gst.Rate;
                            var taxAmount = gst.GstAmount;
                            var taxLedgerName = gst.LedgerName;

                            var taxEntity = new TaxEntity();
                            // TaxRate is the lookup rate, so a 9% CGST line carries 18 here, not
                            // 9.
                            taxEntity.TaxRate = taxRate;
                            taxEntity.TaxName = taxLedgerName;
                            taxEntity.TaxAmount = taxAmount;

                            taxEntities.Add(taxEntity);
                        }

                        // Tax lines are merged by ledger name in the same way, summing their
                        // amounts.
                        foreach(var taxEntity in taxEntities)
                        {
                            var isSameSameTaxEntityExists = false;
                            foreach(var sameTaxEntity in sale.TaxEntities)
                            {
                                if(sameTaxEntity.TaxName !=null && sameTaxEntity.TaxName.Equals(taxEntity.TaxName))
                                {
                                    isSameSameTaxEntityExists = true;
                                    // For example, a CGST amount of 45 from one row and 27 from
                                    // the next, under the same ledger name, merge to 72. The first
                                    // entry's TaxRate is kept.
                                    sameTaxEntity.TaxAmount = sameTaxEntity.TaxAmount + taxEntity.TaxAmount;
                                    break;
                                }
                            }
                            if(!isSameSameTaxEntityExists)
                                sale.TaxEntities.Add(taxEntity);
                        };

                        // For a folded invoice, each later row overwrites the mapped fields, so
                        // the last row wins. Narration is the exception because it is appended.
                        // Mapped columns absent from the table are ignored.
                        foreach (var key in MargFieldMappingMap.Keys)
                        {
                            // Keys come from the map built by LoadMargFieldMappingMap. Only keys
                            // with a case below have any effect.
                            var columns = MargFieldMappingMap[key];
                            if (!string.IsNullOrWhiteSpace(columns))
                            {
                                // The same comma split that undoes the join SaveMargFieldMapping
                                // used for several selected columns.
                                var columnsName = columns.Split(',');
                                foreach (string columnName in columnsName)
                                {
                                    if (string.IsNullOrWhiteSpace(columnName))
                                    {
                                        continue;
                                    }


                                    // A name not present in the reread table, such as one picked
                                    // from a different file's columns, is skipped without error.
                                    if (margdt.Columns.Contains(columnName))
                                    {
                                        switch (key)
                                        {
                                            case "Voucher_Type":
                                                sale.VoucherType = row[columnName].ToString();
                                                break;

                                            case "Invoice_Date":
                                                // Parsed with the current culture. A cell that
                                                // cannot be converted throws and aborts the whole
                                                // load.
                                                sale.InvoiceDate = Convert.ToDateTime(row[columnName]);
                                                break;

                                            case "Invoice_Number":
                                                sale.InvoiceNumber = row[columnName].ToString();
                                                break;

                                            case "Customer_Name":
                                                sale.CustomerName = row[columnName].ToString();
                                                break;

                                            case "Customer_GSTIN":
                                                sale.CustomerGstIn = row[columnName].ToString();
                                                break;

                                            case "Place_of_Supply":
                                                sale.PlaceOfSupply = row[columnName].ToString();
                                                break;

                                            case "Narration":
                                                // Appended with no separator, across several mapped
                                                // columns and across every row of the same invoice.
                                                sale.Narration = sale.Narration + row[columnName].ToString();
                                                // A null Narration concatenates as empty. For
                                                // example, Narration mapped to columns holding "x"
                                                // and "y", over two rows of one invoice with the
                                                // same values, gives "xyxy".
                                                break;
                                        }

                                    }
                                }

                            }
                        };

                        if (!isFieldFound)
                        {
                            // Only new sales are added. A folded sale was changed in place and is
                            // already in the list.
                            salesEntities.Add(sale);
                        }

                        // Only rows that were actually processed become the source for the next
                        // continuation row.
                        prevRow = row;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while populating sales with inventory entities from marg dt. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        /// <summary>
        /// Builds the key-to-columns map from MargDataSettings.MargFieldMappingList, which
        /// SaveMargFieldMapping has just replaced.
        /// </summary>
        private void LoadMargFieldMappingMap()
        {
            try
            {
                // A new dictionary on each call, so keys from an earlier load do not linger.
                this.MargFieldMappingMap = new Dictionary<string, string>();

                // The list must not be null. After SaveMargFieldMapping it is at least an empty
                // list.
                foreach (var mapping in MargDataSettings.MargFieldMappingList)
                {
                    // A repeated key keeps the last mapping.
                    MargFieldMappingMap[mapping.PririRaColumnName] = mapping.MargColumnName;
                }

            }
            catch (Exception ex)
            {
                _logger.Error("Exception while loading marg field mapping map. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }


        /// <summary>
        /// Loads the file named in the settings and reshapes it with ProcessMargGstr1DataTable.
        /// </summary>
        private DataTable GetDataTableForMargFile()
        {
            try
            {
                // Path.GetExtension returns an empty string for a name with no extension.
                var ext = Path.GetExtension(MargDataSettings.MargFileName);

                // Only logs here. Execution still continues to the switch below.
                if (string.IsNullOrWhiteSpace(ext))
                {
                    _logger.Info("File has invalid extension.");
                }

                DataTable tempDataTable = null;
                // The extension is compared case-insensitively. Any other extension, including
                // none, returns null, and the row loop then fails on it.
                switch (ext.ToUpper())
                {
                    // Both Excel extensions share the same reader and the same reshaping path.
                    case ".XLS":
                    case ".XLSX":
                        ExcelDataHelper helper = new ExcelDataHelper();
                        DataSet result = helper.ReadExcelDataV1(MargDataSettings.MargFileName, true);
                        // Only the first sheet of the workbook is read.
                        tempDataTable = result.Tables[0];
                        // Reshapes in place, so the table returned is the processed one. This call
                        // also appends the merged column names to Columns.
                        ProcessMargGstr1DataTable(tempDataTable);
                        break;

                    case ".CSV":
                        CsvDataHelper csvHelper = new CsvDataHelper();
                        // A CSV file yields one table directly and is reshaped the same way as a
                        // workbook sheet.
                        tempDataTable = csvHelper.ReadExcelData(MargDataSettings.MargFileName);
                        ProcessMargGstr1DataTable(tempDataTable);
                        break;

                }

                return tempDataTable;

            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting datatable for marg file. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Saves the current combo selections as the company's mapping. It also sets them on the
        /// settings used to build the sales.
        /// </summary>
        private void SaveMargFieldMapping()
        {
            try
            {
                // Built fresh from the six combos in a fixed key order. A combo with no selection
                // contributes no entry.
                List<MargFieldMapping> margFieldMappings = new List<MargFieldMapping>();

                // Multiple selected columns are stored as one comma-joined string. A column name
                // that itself contains a comma would split into two names on reload.
                if (cbInvoiceDate.SelectedItems != null && cbInvoiceDate.SelectedItems.Any())
                {
                    // Selections are stored in the order the combo reports them. That order later
                    // decides the order in which narration columns are appended.
                    var selectedValues = cbInvoiceDate.SelectedItems.Select(v => v.ToString()).ToList();
                    margFieldMappings.Add(new MargFieldMapping("Invoice_Date",
                        string.Join(",", selectedValues)));
                }

                if (cbInvoiceNumber.SelectedItems != null && cbInvoiceNumber.SelectedItems.Any())
                {
                    var selectedValues = cbInvoiceNumber.SelectedItems.Select(v => v.ToString()).ToList();
                    margFieldMappings.Add(new MargFieldMapping("Invoice_Number",
                        string.Join(",", selectedValues)));
                }

                if (cbCustomerName.SelectedItems != null && cbCustomerName.SelectedItems.Any())
                {
                    var selectedValues = cbCustomerName.SelectedItems.Select(v => v.ToString()).ToList();
                    margFieldMappings.Add(new MargFieldMapping("Customer_Name",
                        string.Join(",", selectedValues)));
                }

                if (cbCustomerGSTIN.SelectedItems != null && cbCustomerGSTIN.SelectedItems.Any())
                {
                    var selectedValues = cbCustomerGSTIN.SelectedItems.Select(v => v.ToString()).ToList();
                    margFieldMappings.Add(new MargFieldMapping("Customer_GSTIN",
                        string.Join(",", selectedValues)));
                }



                if (cbPlaceOfSupply.SelectedItems != null && cbPlaceOfSupply.SelectedItems.Any())
                {
                    var selectedValues = cbPlaceOfSupply.SelectedItems.Select(v => v.ToString()).ToList();
                    margFieldMappings.Add(new MargFieldMapping("Place_of_Supply",
                        string.Join(",", selectedValues)));
                }

                if (cbNarration.SelectedItems != null && cbNarration.SelectedItems.Any())
                {
                    var selectedValues = cbNarration.SelectedItems.Select(v => v.ToString()).ToList();
                    margFieldMappings.Add(new MargFieldMapping("Narration",
                        string.Join(",", selectedValues)));
                }

                // Set before anything is stored, so the in-memory settings already hold the new
                // mapping even if the store calls below throw.
                MargDataSettings.MargFieldMappingList = margFieldMappings;


                // This separate UIHelper, not the injected one, performs the delete and the add.
                IUIHelper uiHelper = new JaldeTix.Helper.UIHelper();
                // The saved mapping is replaced wholesale: delete first, then add. If every combo
                // is empty, nothing is saved, and the next load falls back to the defaults.
                uiHelper.DeleteMargGSTR1FieldMappings(this.CompanyId);
                //Save MargFieldMapping
                uiHelper.AddMargGSTR1FieldMapping(CompanyId, margFieldMappings, System.Environment.UserName);

            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving marg field mappings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }


        /// <summary>
        /// Used only by PopulateMargFields when the company has nothing saved. Four of the keys
        /// have combos and preselect Desc, Invoice No., Invoice Date and GSTIN, which are also four
        /// of the columns SetBlankRowValuesFromPrevRow copies.
        /// </summary>
        private List<MargFieldMapping> GetDefaultMargFieldMappings()
        {
            try
            {
                // Keys with no combo on this form are ignored when populating the combos.
                return new List<MargFieldMapping>()
                {
                    new MargFieldMapping("Customer_Name","Desc"),
                    new MargFieldMapping("Invoice_Number","Invoice No."),
                    new MargFieldMapping("Invoice_Date","Invoice Date"),
                    new MargFieldMapping("Order_Id","Invoice No."),
                    new MargFieldMapping("Inventory_Qty","Quantity"),
                    new MargFieldMapping("Order_Date","Invoice Date"),
                    new MargFieldMapping("Inventory_Amount","Taxable Amount"),
                    new MargFieldMapping("Customer_GSTIN","GSTIN"),
                };
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting default marg field mappings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer container. Dispose releases it only when it has been set.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label14;
        private Syncfusion.Windows.Forms.Tools.ComboDropDown comboDropDown17;
        private System.Windows.Forms.Label label16;
        private Syncfusion.Windows.Forms.Tools.ComboDropDown comboDropDown18;
        private System.Windows.Forms.Label label17;
        private Syncfusion.Windows.Forms.Tools.ComboDropDown comboDropDown19;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private Syncfusion.WinForms.Controls.SfButton btnLoad;
        private Syncfusion.WinForms.Controls.SfButton btnClose;
        /// <summary>
        /// The six field combos read by PopulateMargFields, EnableCustomerNameControl and
        /// SaveMargFieldMapping. Each one saves under one mapping key.
        /// </summary>
        private Syncfusion.WinForms.ListView.SfComboBox cbInvoiceDate;
        private Syncfusion.WinForms.ListView.SfComboBox cbInvoiceNumber;
        private Syncfusion.WinForms.ListView.SfComboBox cbCustomerName;
        private Syncfusion.WinForms.ListView.SfComboBox cbPlaceOfSupply;
        private Syncfusion.WinForms.ListView.SfComboBox cbCustomerGSTIN;
        private Syncfusion.WinForms.ListView.SfComboBox cbNarration;

        /// <summary>
        /// Disposes the designer container when disposing is true, then lets the base Form release
        /// its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out every control. It subscribes MargFieldMappingForm_Load to the form's
        /// Load event and the two button handlers to Click, and the constructor calls it after
        /// setting the fields.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MargGstr1FieldMappingForm));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.comboDropDown17 = new Syncfusion.Windows.Forms.Tools.ComboDropDown();
            this.label16 = new System.Windows.Forms.Label();
            this.comboDropDown18 = new Syncfusion.Windows.Forms.Tools.ComboDropDown();
            this.label17 = new System.Windows.Forms.Label();
            this.comboDropDown19 = new Syncfusion.Windows.Forms.Tools.ComboDropDown();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.btnLoad = new Syncfusion.WinForms.Controls.SfButton();
            this.btnClose = new Syncfusion.WinForms.Controls.SfButton();
            this.cbInvoiceDate = new Syncfusion.WinForms.ListView.SfComboBox();
            this.cbInvoiceNumber = new Syncfusion.WinForms.ListView.SfComboBox();
            this.cbCustomerName = new Syncfusion.WinForms.ListView.SfComboBox();
            this.cbPlaceOfSupply = new Syncfusion.WinForms.ListView.SfComboBox();
            this.cbCustomerGSTIN = new Syncfusion.WinForms.ListView.SfComboBox();
            this.cbNarration = new Syncfusion.WinForms.ListView.SfComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.comboDropDown17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboDropDown18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboDropDown19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbInvoiceDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbInvoiceNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCustomerName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPlaceOfSupply)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCustomerGSTIN)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbNarration)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Blue;
            this.label1.Location = new System.Drawing.Point(16, 49);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 17);
            this.label1.TabIndex = 4;
            this.label1.Text = "Invoice Date";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Blue;
            this.label2.Location = new System.Drawing.Point(613, 49);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(109, 17);
            this.label2.TabIndex = 24;
            this.label2.Text = "Customer Name";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Blue;
            this.label3.Location = new System.Drawing.Point(16, 87);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(106, 17);
            this.label3.TabIndex = 22;
            this.label3.Text = "Invoice Number";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.Blue;
            this.label6.Location = new System.Drawing.Point(613, 129);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(109, 17);
            this.label6.TabIndex = 28;
            this.label6.Text = "Place Of Supply";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.Color.Blue;
            this.label7.Location = new System.Drawing.Point(613, 91);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(114, 17);
            this.label7.TabIndex = 26;
            this.label7.Text = "Customer GSTIN";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.ForeColor = System.Drawing.Color.Blue;
            this.label14.Location = new System.Drawing.Point(16, 129);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(67, 17);
            this.label14.TabIndex = 36;
            this.label14.Text = "Narration";
            // 
            // comboDropDown17
            // 
            this.comboDropDown17.BeforeTouchSize = new System.Drawing.Size(182, 21);
            this.comboDropDown17.Location = new System.Drawing.Point(147, 843);
            this.comboDropDown17.Name = "comboDropDown17";
            this.comboDropDown17.Size = new System.Drawing.Size(182, 21);
            this.comboDropDown17.TabIndex = 81;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.ForeColor = System.Drawing.Color.Blue;
            this.label16.Location = new System.Drawing.Point(12, 843);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(63, 17);
            this.label16.TabIndex = 80;
            this.label16.Text = "Discount";
            // 
            // comboDropDown18
            // 
            this.comboDropDown18.BeforeTouchSize = new System.Drawing.Size(182, 21);
            this.comboDropDown18.Location = new System.Drawing.Point(147, 815);
            this.comboDropDown18.Name = "comboDropDown18";
            this.comboDropDown18.Size = new System.Drawing.Size(182, 21);
            this.comboDropDown18.TabIndex = 79;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.ForeColor = System.Drawing.Color.Blue;
            this.label17.Location = new System.Drawing.Point(12, 817);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(95, 17);
            this.label17.TabIndex = 78;
            this.label17.Text = "Inventory Unit";
            // 
            // comboDropDown19
            // 
            this.comboDropDown19.BeforeTouchSize = new System.Drawing.Size(182, 21);
            this.comboDropDown19.Location = new System.Drawing.Point(147, 790);
            this.comboDropDown19.Name = "comboDropDown19";
            this.comboDropDown19.Size = new System.Drawing.Size(182, 21);
            this.comboDropDown19.TabIndex = 77;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.ForeColor = System.Drawing.Color.Blue;
            this.label18.Location = new System.Drawing.Point(12, 790);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(100, 17);
            this.label18.TabIndex = 76;
            this.label18.Text = "Inventory Rate";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label19.ForeColor = System.Drawing.Color.DarkGreen;
            this.label19.Location = new System.Drawing.Point(535, 9);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(230, 20);
            this.label19.TabIndex = 99;
            this.label19.Text = "Marg GSTR1 Field Mapping";
            // 
            // btnLoad
            // 
            this.btnLoad.AccessibleName = "Button";
            this.btnLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLoad.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnLoad.Location = new System.Drawing.Point(1023, 166);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(71, 30);
            this.btnLoad.Style.BackColor = System.Drawing.Color.Green;
            this.btnLoad.Style.DisabledBackColor = System.Drawing.Color.DarkGreen;
            this.btnLoad.Style.DisabledForeColor = System.Drawing.Color.White;
            this.btnLoad.Style.FocusedBackColor = System.Drawing.Color.DarkGreen;
            this.btnLoad.Style.FocusedForeColor = System.Drawing.Color.White;
            this.btnLoad.Style.ForeColor = System.Drawing.Color.White;
            this.btnLoad.Style.HoverBackColor = System.Drawing.Color.DarkGreen;
            this.btnLoad.Style.HoverForeColor = System.Drawing.Color.White;
            this.btnLoad.Style.PressedBackColor = System.Drawing.Color.DarkGreen;
            this.btnLoad.Style.PressedForeColor = System.Drawing.Color.White;
            this.btnLoad.TabIndex = 18;
            this.btnLoad.Text = "Load";
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleName = "Button";
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Font = new System.Drawing.Font("Segoe UI Semibold", 9F);
            this.btnClose.Location = new System.Drawing.Point(1100, 166);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(71, 30);
            this.btnClose.TabIndex = 19;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // cbInvoiceDate
            // 
            this.cbInvoiceDate.AutoCompleteSuggestMode = Syncfusion.WinForms.ListView.Enums.AutoCompleteSuggestMode.Contains;
            this.cbInvoiceDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbInvoiceDate.Location = new System.Drawing.Point(152, 49);
            this.cbInvoiceDate.Margin = new System.Windows.Forms.Padding(4);
            this.cbInvoiceDate.Name = "cbInvoiceDate";
            this.cbInvoiceDate.Size = new System.Drawing.Size(422, 30);
            this.cbInvoiceDate.Style.EditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbInvoiceDate.Style.ReadOnlyEditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbInvoiceDate.Style.TokenStyle.CloseButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.cbInvoiceDate.Style.TokenStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbInvoiceDate.TabIndex = 1;
            // 
            // cbInvoiceNumber
            // 
            this.cbInvoiceNumber.AutoCompleteSuggestMode = Syncfusion.WinForms.ListView.Enums.AutoCompleteSuggestMode.Contains;
            this.cbInvoiceNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbInvoiceNumber.Location = new System.Drawing.Point(152, 87);
            this.cbInvoiceNumber.Margin = new System.Windows.Forms.Padding(4);
            this.cbInvoiceNumber.Name = "cbInvoiceNumber";
            this.cbInvoiceNumber.Size = new System.Drawing.Size(422, 30);
            this.cbInvoiceNumber.Style.EditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbInvoiceNumber.Style.ReadOnlyEditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbInvoiceNumber.Style.TokenStyle.CloseButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.cbInvoiceNumber.Style.TokenStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbInvoiceNumber.TabIndex = 2;
            // 
            // cbCustomerName
            // 
            this.cbCustomerName.AutoCompleteSuggestMode = Syncfusion.WinForms.ListView.Enums.AutoCompleteSuggestMode.Contains;
            this.cbCustomerName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbCustomerName.Location = new System.Drawing.Point(749, 49);
            this.cbCustomerName.Margin = new System.Windows.Forms.Padding(4);
            this.cbCustomerName.Name = "cbCustomerName";
            this.cbCustomerName.Size = new System.Drawing.Size(422, 30);
            this.cbCustomerName.Style.EditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbCustomerName.Style.ReadOnlyEditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbCustomerName.Style.TokenStyle.CloseButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.cbCustomerName.Style.TokenStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbCustomerName.TabIndex = 4;
            // 
            // cbPlaceOfSupply
            // 
            this.cbPlaceOfSupply.AutoCompleteSuggestMode = Syncfusion.WinForms.ListView.Enums.AutoCompleteSuggestMode.Contains;
            this.cbPlaceOfSupply.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbPlaceOfSupply.Location = new System.Drawing.Point(749, 129);
            this.cbPlaceOfSupply.Margin = new System.Windows.Forms.Padding(4);
            this.cbPlaceOfSupply.Name = "cbPlaceOfSupply";
            this.cbPlaceOfSupply.Size = new System.Drawing.Size(422, 30);
            this.cbPlaceOfSupply.Style.EditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbPlaceOfSupply.Style.ReadOnlyEditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbPlaceOfSupply.Style.TokenStyle.CloseButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.cbPlaceOfSupply.Style.TokenStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbPlaceOfSupply.TabIndex = 6;
            // 
            // cbCustomerGSTIN
            // 
            this.cbCustomerGSTIN.AutoCompleteSuggestMode = Syncfusion.WinForms.ListView.Enums.AutoCompleteSuggestMode.Contains;
            this.cbCustomerGSTIN.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbCustomerGSTIN.Location = new System.Drawing.Point(749, 91);
            this.cbCustomerGSTIN.Margin = new System.Windows.Forms.Padding(4);
            this.cbCustomerGSTIN.Name = "cbCustomerGSTIN";
            this.cbCustomerGSTIN.Size = new System.Drawing.Size(422, 30);
            this.cbCustomerGSTIN.Style.EditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbCustomerGSTIN.Style.ReadOnlyEditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbCustomerGSTIN.Style.TokenStyle.CloseButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.cbCustomerGSTIN.Style.TokenStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbCustomerGSTIN.TabIndex = 5;
            // 
            // cbNarration
            // 
            this.cbNarration.AutoCompleteSuggestMode = Syncfusion.WinForms.ListView.Enums.AutoCompleteSuggestMode.Contains;
            this.cbNarration.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbNarration.Location = new System.Drawing.Point(152, 129);
            this.cbNarration.Margin = new System.Windows.Forms.Padding(4);
            this.cbNarration.Name = "cbNarration";
            this.cbNarration.Size = new System.Drawing.Size(422, 30);
            this.cbNarration.Style.EditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbNarration.Style.ReadOnlyEditorStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbNarration.Style.TokenStyle.CloseButtonBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.cbNarration.Style.TokenStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbNarration.TabIndex = 9;
            // 
            // MargGstr1FieldMappingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(1184, 208);
            this.Controls.Add(this.cbNarration);
            this.Controls.Add(this.cbPlaceOfSupply);
            this.Controls.Add(this.cbCustomerGSTIN);
            this.Controls.Add(this.cbCustomerName);
            this.Controls.Add(this.cbInvoiceNumber);
            this.Controls.Add(this.cbInvoiceDate);
            this.Controls.Add(this.btnLoad);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.comboDropDown17);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.comboDropDown18);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.comboDropDown19);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MargGstr1FieldMappingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Marg GSTR1 Field Mapping Form";
            this.Load += new System.EventHandler(this.MargFieldMappingForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.comboDropDown17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboDropDown18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboDropDown19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbInvoiceDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbInvoiceNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCustomerName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPlaceOfSupply)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCustomerGSTIN)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbNarration)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
