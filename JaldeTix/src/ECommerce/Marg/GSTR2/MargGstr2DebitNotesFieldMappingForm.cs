/*
 * Reads a Marg GSTR2 export, lets the user map its columns to debit-note fields, and builds
 * DebitNotesEntity objects that are handed to DebitNotesForm. On Load, the column names of the
 * table given to the constructor go into the shared Columns list, which is bound to every combo
 * box; saved or default mappings are then preselected. The Load button checks the company match
 * and saves the selections into MargDataSettings.MargFieldMappingList, which
 * LoadMargFieldMappingMap later turns into MargFieldMappingMap. It then rereads the file, merges
 * its two header rows into column names, and turns rows between the debit-note marker and Net
 * Total into entities grouped by invoice number. Each entity gets purchase-ledger and tax-ledger
 * amounts chosen through MargDataSettings.
 */
using BusinessEntity;
using BusinessEntity.ECommerce.Marg;
using BusinessEntity.Interface;
using BusinessEntity.QuickBooks;
using Utility;
using JaldeTix.Helper;
using JaldeTix.Helper.Interface;
using JaldeTix.Utility;
using ExcelDataUtility;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Utility.Interface;

namespace JaldeTix.ECommerce.Marg.GSTR2
{
    public partial class MargGstr2DebitNotesFieldMappingForm : Form
    {
        /// <summary>
        /// Supplies the company Guid stored in CompanyId and is passed unchanged to DebitNotesForm
        /// when the entities are built.
        /// </summary>
        private IEntityMetadata EntityMetadata;
        /// <summary>
        /// Passed on to DebitNotesForm only; none of this form's own methods call it.
        /// </summary>
        private IFileUtility FileUtility;

        /// <summary>
        /// Performs the Tally and PririRa company match check and is passed to DebitNotesForm;
        /// mapping reads and writes go through a new UIHelper created in those methods.
        /// </summary>
        private IUIHelper UiHelper;


        /// <summary>
        /// Fixed at construction and used as the key for both reading the saved mappings and the
        /// delete-then-add save.
        /// </summary>
        public Guid CompanyId { get;}
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Marg datasettings.
        /// </summary>
        private MargGSTR2DataSettings MargDataSettings { get; set; }

        /// <summary>
        /// MargDataTable
        /// </summary>
        private DataTable MargDataTable { get; set; }

        /// <summary>
        /// Marg field mapping map.
        /// </summary>
        private Dictionary<string, string> MargFieldMappingMap { get; set; }

        /// <summary>
        /// Column lists.
        /// </summary>
        private List<string> Columns { get; set; } = new List<string>();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="fileUtility">File Utility Implementation.</param>
        /// <param name="uiHelper">Ui Helper Implementation.</param>
        /// <param name="entityMetadata">Entity Metadata Implementation.</param>
        /// <param name="margDataSettings">Marg data settings.</param>
        /// <param name="margDataTable">Marg data table.</param>
        public MargGstr2DebitNotesFieldMappingForm(IFileUtility fileUtility,
                                            IUIHelper uiHelper,
                                            IEntityMetadata entityMetadata,
                                            MargGSTR2DataSettings margDataSettings,
                                            DataTable margDataTable)
        {
            // Everything is stored before InitializeComponent. The Load handler wired there reads
            // MargDataTable's columns, so a null table makes Load log the failure, show the
            // generic error and close the form; a null entityMetadata throws on the next line.
            EntityMetadata = entityMetadata;
            FileUtility = fileUtility;
            UiHelper = uiHelper;
            CompanyId = EntityMetadata.Company.Guid;
            MargDataSettings = margDataSettings;
            MargDataTable = margDataTable;
            InitializeComponent();
        }

        /// <summary>
        /// Process datatable.
        /// </summary>
        /// <param name="result">Result.</param>
        private void ProcessMargGstr2DebitNotesDataTable(DataTable result)
        {
            try
            {
                // With at least six rows, rows 4 and 5 are treated as two header rows below four
                // leading rows. A shorter table skips the merge, and its top row is used as the
                // header as is.
                if (result.Rows.Count >= 6)
                {
                    int columnCount = result.Columns.Count;

                    DataRow firstRow = result.Rows[4]; // First header row
                    DataRow secondRow = result.Rows[5]; // Second header row

                    // Iterate through columns
                    for (int i = 0; i < columnCount; i++)
                    {
                        // Check if both rows have empty values for this column
                        if (string.IsNullOrWhiteSpace(firstRow[i].ToString()) && string.IsNullOrWhiteSpace(secondRow[i].ToString()))
                        {
                            // A column blank in both header rows keeps its blank first-row cell,
                            // and that cell later becomes its column name.
                            _logger.Warn($"{i + 1} column header is blank.");
                        }
                        else if(!string.IsNullOrWhiteSpace(secondRow[i].ToString()))
                        {
                            // Reached only when the second row has text. A first-row label with a
                            // blank second row is left unchanged. Here, a label over %age such as
                            // CGST becomes CGST_%age.
                            if (!string.IsNullOrWhiteSpace(firstRow[i].ToString()))
                            {
                                firstRow[i] += "_" + secondRow[i].ToString();
                            }
                            else
                            {
                                // A blank first-row cell borrows the already merged name of the
                                // column to its left. So CGST_%age followed by a column with only
                                // Amount below gives CGST_%age_Amount, the name
                                // GetGstLedgersFromMargFile reads. Because the left cell was
                                // merged first, this chains across several blank cells.
                                firstRow[i] = firstRow[i - 1]?.ToString() + "_" + secondRow[i].ToString();
                            }
                        }
                        
                    }

                    // Remove the first 4 rows and the second header row
                    for (int k = 0; k < 4; k++)
                    {
                        // Removing index 0 four times drops the leading rows, leaving the merged
                        // header at index 0 and the second header row at index 1, which is removed
                        // next.
                        result.Rows.RemoveAt(0);
                    }
                    result.Rows.RemoveAt(1);
                }

                // Covers both paths: after a merge the combined header is row 0, otherwise the
                // file's own top row is. An empty table is returned untouched, and no names are
                // added to Columns.
                if (result.Rows.Count > 0)
                {
                    // The first column is dropped before naming, so its header is never used, and
                    // row[0] in later methods is what was the file's second column.
                    result.Columns.RemoveAt(0);
                    DataRow firstRow = result.Rows[0];
                    // Each column takes its header cell text as its name. The name is appended to
                    // Columns, which already holds the names added on Load and is the data source
                    // of all combo boxes.
                    foreach (DataColumn column in result.Columns)
                    {
                        column.ColumnName = firstRow[column].ToString();
                        Columns.Add(column.ColumnName);
                    }

                    // The column at index 6, the seventh left after the first was dropped, is
                    // renamed LocalOrCentral whatever its header said.
                    // SetBlankRowValuesFromPrevRow and GetPurchaseRelatedDataFromMargFile read it
                    // by that name.
                    if(result.Columns.Count >= 6)
                    {
                        result.Columns[6].ColumnName = "LocalOrCentral";
                        Columns[6] = "LocalOrCentral";
                    }
                    // The header row is removed last, since the names had to be read from it
                    // first; only data rows remain.
                    result.Rows.RemoveAt(0);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while processing marg gstr1 datatable. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Set Input File Column Names.
        /// </summary>
        private void SetInputFileColumnNames()
        {
            try
            {
                
                // Appends every column name of the table given to the constructor, so the combo
                // boxes offer those names. A null table throws here, and the Load handler reports
                // it.
                foreach (DataColumn column in MargDataTable.Columns)
                {
                    Columns.Add(column.ColumnName);
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting marg sheet input column names. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Handle Field Mapping Form Load event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void MargFieldMappingForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Names must be in Columns before the boxes bind to it, and the boxes must be
                // bound before PopulateMargFields searches their items. EnableSupplierNameControl
                // runs last so that preselection cannot undo its clearing.
                SetInputFileColumnNames();
                // All eight boxes are given the same Columns list as data source.
                BindComboBoxToColumns(cbInvoiceDate);
                BindComboBoxToColumns(cbInvoiceNumber);
                BindComboBoxToColumns(cbSupplierName);
                BindComboBoxToColumns(cbSupplierGSTIN);
                BindComboBoxToColumns(cbPlaceOfSupply);
                BindComboBoxToColumns(cbNarration);
                BindComboBoxToColumns(cbDebitNoteNumber);
                BindComboBoxToColumns(cbDebitNoteDate);
                PopulateMargFields();
                EnableSupplierNameControl();
            }
            catch (Exception ex)
            {
                // The full detail goes only to the log; showDetailException is false, so the user
                // sees the generic message before the form closes.
                string message = $"Exception while loading the marg integration questionnaire Form. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message, false);
                Close();
            }
        }

        /// <summary>
        /// Enable supplier name control.
        /// </summary>
        private void EnableSupplierNameControl()
        {
            try
            {
                // Only the first MargSettingsList entry decides. Null or empty settings leave the
                // supplier box enabled with its preselection.
                if (MargDataSettings != null && MargDataSettings.MargSettingsList != null && MargDataSettings.MargSettingsList.Any() && MargDataSettings.MargSettingsList[0].IsCommonSupplier)
                {
                    // Clearing after disabling means SaveMargFieldMapping writes no Supplier_Name
                    // entry, and the supplier name comes from a matched settings entry whose
                    // IsCommonSupplier is set.
                    cbSupplierName.Enabled = false;
                    cbSupplierName.SelectedItems.Clear();
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while enabling customer name text box. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Populate marg fields.
        /// </summary>
        private void PopulateMargFields()
        {
            try
            {
                /// Select the default option for Marg field from the existing settings.
                IUIHelper uIHelper = new UIHelper();
                // Mappings are read per CompanyId, the same key SaveMargFieldMapping writes under,
                // so the last saved choice is shown on the next Load.
                List<MargFieldMapping> margFieldMappings = uIHelper.GetMargGSTR2DebitNotesFieldMappings(CompanyId);

                // With nothing saved for the company, GetDefaultMargFieldMappings supplies the
                // starting selections.
                if(margFieldMappings == null || !margFieldMappings.Any())
                {
                    _logger.Info("Marg Field Mappings is null.Populate it using default settings.");
                    margFieldMappings = GetDefaultMargFieldMappings();
                }
                foreach (var margFieldMapping in margFieldMappings)
                {
                    string marColumnName = margFieldMapping.MargColumnName;
                    if (!string.IsNullOrWhiteSpace(marColumnName))
                    {
                        // SaveMargFieldMapping joins several selected columns with commas, so
                        // splitting restores one name per selection; for example, Desc,GSTIN
                        // selects Desc and GSTIN separately.
                        string[] marColumnNames = marColumnName.Split(',');
                        // A mapping name with no case here, such as Order_Id from the defaults,
                        // falls through the switch and is ignored.
                        switch (margFieldMapping.PririRaColumnName)
                        {
                            case "Invoice_Date":
                                foreach (string marColumn in marColumnNames)
                                {
                                    foreach (var item in cbInvoiceDate.DropDownListView.View.DisplayItems)
                                    {
                                        // Names are compared exactly and case-sensitively with the
                                        // box's display items. The first equal item is selected,
                                        // and a name that is not among the file's columns is
                                        // skipped without error.
                                        if (item.ToString().Equals(marColumn))
                                        {
                                            cbInvoiceDate.SelectedItems.Add(item);
                                            break;
                                        }
                                    }
                                }
                                break;
                            case "Invoice_Number":

                                foreach (string marColumn in marColumnNames)
                                {
                                    foreach (var item in cbInvoiceNumber.DropDownListView.View.DisplayItems)
                                    {
                                        if (item.ToString().Equals(marColumn))
                                        {
                                            cbInvoiceNumber.SelectedItems.Add(item);
                                            break;
                                        }
                                    }
                                }
                                break;
                            case "Supplier_Name":
                                foreach (string marColumn in marColumnNames)
                                {
                                    foreach (var item in cbSupplierName.DropDownListView.View.DisplayItems)
                                    {
                                        if (item.ToString().Equals(marColumn))
                                        {
                                            cbSupplierName.SelectedItems.Add(item);
                                            break;
                                        }
                                    }
                                }
                                break;
                            case "Supplier_GSTIN":

                                foreach (string marColumn in marColumnNames)
                                {
                                    foreach (var item in cbSupplierGSTIN.DropDownListView.View.DisplayItems)
                                    {
                                        if (item.ToString().Equals(marColumn))
                                        {
                                            cbSupplierGSTIN.SelectedItems.Add(item);
                                            break;
                                        }
                                    }
                                }
                                break;
                            case "Place_of_Supply":

                                foreach (string marColumn in marColumnNames)
                                {
                                    foreach (var item in cbPlaceOfSupply.DropDownListView.View.DisplayItems)
                                    {
                                        if (item.ToString().Equals(marColumn))
                                        {
                                            cbPlaceOfSupply.SelectedItems.Add(item);
                                            break;
                                        }
                                    }
                                }
                                break;
                            case "Narration":

                                foreach (string marColumn in marColumnNames)
                                {
                                    foreach (var item in cbNarration.DropDownListView.View.DisplayItems)
                                    {
                                        if (item.ToString().Equals(marColumn))
                                        {
                                            cbNarration.SelectedItems.Add(item);
                                            break;
                                        }
                                    }
                                }
                                break;
                            // With the defaults, the two debit-note fields preselect Invoice Date
                            // and Invoice No., the same columns as the invoice fields.
                            case "Debit_Note_Date":
                                foreach (string marColumn in marColumnNames)
                                {
                                    foreach (var item in cbDebitNoteDate.DropDownListView.View.DisplayItems)
                                    {
                                        if (item.ToString().Equals(marColumn))
                                        {
                                            cbDebitNoteDate.SelectedItems.Add(item);
                                            break;
                                        }
                                    }
                                }
                                break;
                            case "Debit_Note_Number":

                                foreach (string marColumn in marColumnNames)
                                {
                                    foreach (var item in cbDebitNoteNumber.DropDownListView.View.DisplayItems)
                                    {
                                        if (item.ToString().Equals(marColumn))
                                        {
                                            cbDebitNoteNumber.SelectedItems.Add(item);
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
                _logger.Error($"Exception while populating marg fields. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Bind combo box to columns.
        /// </summary>
        /// <param name="comboBox">Combo box.</param>
        private void BindComboBoxToColumns(Syncfusion.WinForms.ListView.SfComboBox comboBox)
        {
            try
            {
                // Every box is assigned the same Columns list, which holds the names collected so
                // far.
                comboBox.DataSource = Columns;
                // Selections are shown as tokens; the rest of the form treats SelectedItems as a
                // list and joins it with commas.
                comboBox.EnableToken = true;
                // DropDownList style accepts no typed text, so only names in Columns can be
                // chosen.
                comboBox.DropDownStyle = Syncfusion.WinForms.ListView.Enums.DropDownStyle.DropDownList;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while binf combo box columns. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Show error message.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="showDetailException">Show Detail Exception.</param>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                // The caller's text is shown only when showDetailException is true. Otherwise, and
                // by default, a fixed generic message replaces it.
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
                _logger.Error($"Exception while showing error message dialog. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Handle Close button Click event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                // Closing saves nothing; mappings are stored only by the Load button.
                Close();
            }
            catch (Exception ex)
            {
                string message = $"Exception while closing the form. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Check if Tally and PririRa company are matching.
        /// </summary>
        /// <returns>Tally and PririRa company are matching.</returns>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                // Exceptions from the helper are logged and rethrown, so btnLoad_Click reports
                // them as a load failure.
                return UiHelper.IsTallyAndPririRaCompanyMatch();
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while matching Tally and PririRa Company. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Handle Load button Click event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            try
            {
                // A mismatch stops before anything is saved or read. The form stays open, and the
                // explanatory text is shown as is.
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }
                // Saving must come first. It sets MargDataSettings.MargFieldMappingList, which
                // GetDebitNotesEntities turns into MargFieldMappingMap. The mapping is therefore
                // stored even if reading the file fails afterwards.
                SaveMargFieldMapping();
                var entities = GetDebitNotesEntities(MargDataSettings);
                // The new form is shown modelessly and this one closes. On any exception this form
                // stays open with the detailed message, so the mapping can be changed and tried
                // again.
                var deditNotesForm = new DebitNotesForm(FileUtility, UiHelper, EntityMetadata,  entities);
                deditNotesForm.Show();
                Close();
            }
            catch (Exception ex)
            {
                string message = $"Exception while handling Load button click event. Exception: {ExceptionUtility.GetExceptionDetail(ex)}";
                _logger.Error(message);
                ShowErrorMessage(message, true);
            }
        }

        /// <summary>
        /// Get debit notes entities.
        /// </summary>
        /// <param name="margGSTR2Settings">Marg GST2 Settings.</param>
        /// <returns>Debit notes entities.</returns>
        private List<DebitNotesEntity> GetDebitNotesEntities(MargGSTR2DataSettings margGSTR2Settings)
        {
            try
            {
                List<DebitNotesEntity> debitNotesEntities = new List<DebitNotesEntity>();
                // The file named in MargDataSettings is read and processed again here, rather than
                // reusing the table given to the constructor.
                DataTable margDatatable = GetDataTableForMargFile();
                // The map must be built before populating, because every row reads its field
                // values through it.
                LoadMargFieldMappingMap();
                PopulateDebitNotesListFromMargDataTable(margDatatable, debitNotesEntities);
                return debitNotesEntities;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting purchase entities. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Add ledgers using the marg gst ledger settings.
        /// </summary>
        /// <param name="gstType">GST Type.</param>
        /// <param name="gstRatesMap">GST Rates Map.</param>
        /// <param name="gstRate">GST Rate.</param>
        /// <param name="gstTaxValue">GST Tax Value.</param>
        /// <param name="gstLedgers">The ledgers.</param>
        private void AddLedgerUsingMargGstLedgerSetting(string gstType, Dictionary<decimal, string> gstRatesMap, decimal gstRate, decimal gstTaxValue, List<(decimal GstRate, decimal Value, string LedgerName)> gstLedgers)
        {
            try
            {
                // A zero or negative rate adds nothing. A cell that failed to parse also arrives
                // here as 0.
                if (gstRate > 0)
                {
                    // Only the rate as a decimal key is looked up; a positive rate missing from
                    // the map throws and aborts the whole load.
                    if (gstRatesMap.ContainsKey(gstRate))
                    {
                        string margGstRate = gstRatesMap[gstRate];
                        // A rate mapped to a blank string adds no ledger and raises no error.
                        if (!string.IsNullOrWhiteSpace(margGstRate))
                        {
                            foreach (MargGstLedgerSettings margGstLedgerSettings in MargDataSettings.MargGstLedgerSettingsList)
                            {
                                // Without a common GST ledger, only settings whose tax rate string
                                // matches are used. With it, only the first setting in the list
                                // adds an entry for this tax type. Only the first MargSettingsList
                                // entry decides this.
                                if (!margGstRate.Equals(margGstLedgerSettings.TaxRate) && !MargDataSettings.MargSettingsList[0].IsCommonGstLedger)
                                {
                                    continue;
                                }
                                // Each entry pairs the row's rate and amount with the ledger name
                                // configured for that tax type; any other gstType adds nothing.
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
                                // Without the common flag the loop goes on, so every setting with
                                // an equal TaxRate adds its own entry for the same amount.
                                if (MargDataSettings.MargSettingsList[0].IsCommonGstLedger)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // The message names the tax type and the rate after doubling, since
                        // callers pass the adjusted rate.
                        throw new Exception($"No GST Rate Settings found for: Type: {gstType} - Rate : {gstRate}");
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
        /// Get gst ledgers.
        /// </summary>
        /// <param name="row">Row.</param>
        /// <returns>GST ledgers.</returns>
        private List<(decimal gstRate, decimal value, string GstLedger)> GetGstLedgersFromMargFile(DataRow row)
        {
            try
            {
                List<(decimal gstRate, decimal value, string gstLedger)> gstLedgers = new List<(decimal, decimal, string)>();
                decimal cgstRate = 0;
                // TryParse leaves 0 for a blank or non-numeric cell, which
                // AddLedgerUsingMargGstLedgerSetting treats as no tax. A missing column name
                // throws instead.
                decimal.TryParse(row["CGST_%age"].ToString(), out cgstRate);

                decimal sgstRate = 0;
                decimal.TryParse(row["SGST_%age"].ToString(), out sgstRate);

                decimal igstRate = 0;
                decimal.TryParse(row["IGST_%age"].ToString(), out igstRate);

                decimal cessRate = 0;
                decimal.TryParse(row["Cess"].ToString(), out cessRate);

                decimal cGstAmount = 0;
                decimal.TryParse(row["CGST_%age_Amount"].ToString(), out cGstAmount);

                decimal sGstAmount = 0;
                decimal.TryParse(row["SGST_%age_Amount"].ToString(), out sGstAmount);

                decimal iGstAmount = 0;
                decimal.TryParse(row["IGST_%age_Amount"].ToString(), out iGstAmount);

                decimal cSsAmount = 0;
                decimal.TryParse(row["Cess"].ToString(), out cSsAmount);

                // CGST and SGST percentages are doubled before the lookup, while IGST is used as
                // read; a CGST_%age of 9 is looked up, and stored as TaxRate, as 18. Amounts are
                // kept as read.
                cgstRate = cgstRate * 2;
                sgstRate = sgstRate * 2;

                // The rates map is built afresh on each call. Decimal keys compare by value, so 18
                // and 18.00 find the same entry.
                Dictionary<Decimal, string> GstRatesMap = new GstRateUtility().GetTaxRatesMap();
                // One call per tax type in CGST, SGST, IGST order, so entries appear in that
                // order, and each call skips a zero rate.
                AddLedgerUsingMargGstLedgerSetting("CGST", GstRatesMap, cgstRate, cGstAmount, gstLedgers);
                AddLedgerUsingMargGstLedgerSetting("SGST", GstRatesMap, sgstRate, sGstAmount, gstLedgers);
                AddLedgerUsingMargGstLedgerSetting("IGST", GstRatesMap, igstRate, iGstAmount, gstLedgers);

                return gstLedgers;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting marg gst ledger settings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Get the marg settings matching the row's state and tax rate.
        /// </summary>
        /// <param name="row">Row.</param>
        /// <returns>Marg settings.</returns>
        private MargGSTR2Settings GetPurchaseRelatedDataFromMargFile(DataRow row)
        {
            try
            {
                // Only the exact trimmed text Local maps to Within State; any other value, blank
                // included, gives Outside State. Each string must equal a settings entry's
                // StateName to match.
                var stateName = "Local".Equals(row["LocalOrCentral"].ToString().Trim()) ? "Within State" : "Outside State";
                // This string stays when no positive rate is found in the map.
                string taxRateString = "Tax - 0%";
                decimal cgstRate = 0;
                decimal.TryParse(row["CGST_%age"].ToString(), out cgstRate);

                decimal sgstRate = 0;
                decimal.TryParse(row["SGST_%age"].ToString(), out sgstRate);

                decimal igstRate = 0;
                decimal.TryParse(row["IGST_%age"].ToString(), out igstRate);

                decimal cessRate = 0;
                decimal.TryParse(row["Cess"].ToString(), out cessRate);

                decimal cgstAmount = 0;
                decimal.TryParse(row["CGST_%age_Amount"].ToString(), out cgstAmount);

                decimal sgstAmount = 0;
                decimal.TryParse(row["SGST_%age_Amount"].ToString(), out sgstAmount);

                decimal igstAmount = 0;
                decimal.TryParse(row["IGST_%age_Amount"].ToString(), out igstAmount);

                // The same doubling as in GetGstLedgersFromMargFile, so the tax rate string found
                // here agrees with the one used for the ledgers.
                cgstRate = cgstRate * 2;
                sgstRate = sgstRate * 2;

                var taxRates = new List<decimal>();
                taxRates.Add(cgstRate);
                taxRates.Add(sgstRate);
                taxRates.Add(igstRate);

                Dictionary<Decimal, string> GstRatesMap = new GstRateUtility().GetTaxRatesMap();

                // The first positive rate found in the map, in CGST, SGST, IGST order, picks the
                // string. For example, CGST_%age 9 and SGST_%age 9 both become 18, and the string
                // mapped to 18 is used. Positive rates missing from the map are skipped here.
                foreach (var taxRate in taxRates)
                {
                    if (taxRate <= 0)
                    {
                        continue;
                    }
                    if (GstRatesMap.ContainsKey(taxRate))
                    {
                        taxRateString = GstRatesMap[taxRate];
                        break;
                    }
                }

                // The first entry matching both state and tax rate string wins. With no match the
                // exception aborts the load, so the method never returns null.
                foreach (var margGstSettings in MargDataSettings.MargSettingsList)
                {
                    if (stateName.Equals(margGstSettings.StateName) && taxRateString.Equals(margGstSettings.TaxRate))
                    {
                        return margGstSettings;
                    }
                }
                throw new Exception("Marg Settings are missing for State: " + stateName + " and TaxRate: " + taxRateString);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting purchase related data from marg file. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Set Blank Row Values From Previous Row.
        /// </summary>
        /// <param name="row">Row.</param>
        /// <param name="prevRow">Prev Row.</param>
        private void SetBlankRowValuesFromPrevRow(DataRow row, DataRow prevRow)
        {
            try
            {
                // The first processed row has no predecessor and is used as read.
                if(prevRow == null)
                {
                    return;
                }
                
                // A blank S.No marks a continuation line, and its identifying cells are copied
                // down. The previous row was itself filled before being remembered, so values
                // carry across any run of blank rows. The copied Invoice No. lets the row merge
                // into the same entity, while amounts and tax columns keep the row's own values.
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
            catch (Exception ex)
            {
                _logger.Error($"Exception while setting blank row values from prev row. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Populate debit notes entities from marg data table.
        /// </summary>
        /// <param name="margdt">Marg data table.</param>
        /// <param name="debitNotesEntities">Debit notes entities.</param>
        private void PopulateDebitNotesListFromMargDataTable(DataTable margdt, List<DebitNotesEntity> debitNotesEntities)
        {
            try
            {
                DataRow prevRow = null;
                int rowNum = 0;
                // Stays false until the section marker is seen, so every row before it is skipped.
                bool isDebitNote = false;
                foreach (DataRow row in margdt.Rows)
                {
                    _logger.Info($"Start processing row number: {++rowNum}");
                    bool isEntityPresent = false;

                    string firstColumnValue = row[0].ToString();
                    // Matched as a case-insensitive substring of the first remaining column. The
                    // marker row is skipped and never becomes prevRow.
                    if (firstColumnValue.Contains("Less: Credit/Debit Note & Refund Vouche", StringComparison.OrdinalIgnoreCase))
                    {
                        isDebitNote = true;
                        continue;
                    }

                    if (!isDebitNote)
                    {
                        continue;
                    }

                    // The first Net Total row after the marker ends the scan, so later rows are
                    // ignored; without one, processing runs to the end of the table.
                    if (firstColumnValue.Contains("Net Total", StringComparison.OrdinalIgnoreCase))
                    {
                        break;
                    }


                    // Filling runs before the invoice lookup so that continuation rows find their
                    // note.
                    SetBlankRowValuesFromPrevRow(row, prevRow);

                    // A fresh entity is built each row and dropped if an entity for the same
                    // number already exists.
                    DebitNotesEntity debitNotesEntity = new DebitNotesEntity();
                    debitNotesEntity.NatureOfReturn = "01-Sales Return";
                    // Entities are grouped by comparing their InvoiceNumber with this row's
                    // Invoice No. cell. InvoiceNumber itself is set later from the mapped
                    // Invoice_Number column, so rows group only when that column gives the same
                    // text.
                    foreach (var debitNotes in debitNotesEntities)
                    {
                        if (debitNotes.InvoiceNumber.Equals(row["Invoice No."].ToString()))
                        {
                            isEntityPresent = true;
                            debitNotesEntity = debitNotes;
                            break;
                        }
                    }

                    // Ledgers are resolved before the settings lookup, so an unmapped positive
                    // rate throws there first.
                    var gstLedgers = GetGstLedgersFromMargFile(row);
                    MargGSTR2Settings margGstData = GetPurchaseRelatedDataFromMargFile(row);

                    if (margGstData != null)
                    {
                        // VoucherType comes from the settings entry of the note's first row, and
                        // later rows keep it.
                        if (string.IsNullOrWhiteSpace(debitNotesEntity.VoucherType))
                        {
                            debitNotesEntity.VoucherType = margGstData.VoucherType;
                        }

                        decimal purchaseLedgerAmount = default(decimal);
                        decimal.TryParse(row["Taxable Amount"].ToString(), out purchaseLedgerAmount);
                        // The note's total is its Invoice Value, which every row of the note carries.
                        decimal.TryParse(row["Invoice Value"].ToString(), out decimal invoiceValue);
                        debitNotesEntity.TotalAmount = invoiceValue;
                        bool isLedgerPresent = false;
                        // Taxable amounts are summed per purchase ledger name across the note's
                        // rows. Rows with 100 and 50 on the same ledger give one entry of 150,
                        // while a different ledger adds a second entry.
                        foreach(PurchaseLedgerEntity salesLedger in debitNotesEntity.PurchaseLedgerEntities)
                        {
                            if(salesLedger.PurchaseLedgerName != null &&  salesLedger.PurchaseLedgerName.Equals(margGstData.PurchaseLedger))
                            {
                                isLedgerPresent = true;
                                salesLedger.Amount += purchaseLedgerAmount;
                                break;
                            }
                        }

                        if (!isLedgerPresent)
                        {
                            debitNotesEntity.PurchaseLedgerEntities.Add(new PurchaseLedgerEntity(margGstData.PurchaseLedger, purchaseLedgerAmount));
                        }
                        
                        // The mapping loop below runs later and would overwrite this if a
                        // Supplier_Name mapping exists.
                        if (margGstData.IsCommonSupplier)
                        {
                            debitNotesEntity.SupplierName = margGstData.SupplierName;
                        }
                    }
                    
                    List<TaxEntity> taxEntities = new List<TaxEntity>();

                    foreach (var gstLedger in gstLedgers)
                    {
                        decimal taxRate = gstLedger.gstRate;
                        decimal taxValue = gstLedger.value;
                        string taxLedger = gstLedger.GstLedger;
                        TaxEntity taxEntity = new TaxEntity();
                        taxEntity.TaxRate = taxRate;
                        taxEntity.TaxName = taxLedger;
                        taxEntity.TaxAmount = taxValue;
                        taxEntities.Add(taxEntity);
                    }

                    // Tax entries merge by TaxName only: amounts add and the first entry's TaxRate
                    // is kept. Two rows each with CGST amount 90 on the same ledger give 180, and
                    // different rates mapped to one ledger name share an entry.
                    foreach (var taxEntity in taxEntities)
                    {
                        bool isTaxLedgerPresent = false;
                        foreach (var debitNotesTaxEntity in debitNotesEntity.TaxEntities)
                        {
                            if (debitNotesTaxEntity.TaxName != null && debitNotesTaxEntity.TaxName.Equals(taxEntity.TaxName))
                            {
                                isTaxLedgerPresent = true;
                                debitNotesTaxEntity.TaxAmount += taxEntity.TaxAmount;
                                break;
                            }
                        }
                        if (!isTaxLedgerPresent)
                        {
                            debitNotesEntity.TaxEntities.Add(taxEntity);
                        }
                    }

                    // Mapped fields are applied after ledgers and taxes. For text fields, the last
                    // matching column of a comma list wins, and a column name not in the table is
                    // skipped.
                    foreach (var key in MargFieldMappingMap.Keys)
                    {
                        string margColumn = MargFieldMappingMap[key];
                        if (!string.IsNullOrWhiteSpace(margColumn))
                        {
                            var margColumnParts = margColumn.Split(',');
                            foreach (var part in margColumnParts)
                            {
                                if (!string.IsNullOrWhiteSpace(part))
                                {
                                    if (margdt.Columns.Contains(part))
                                    {
                                        switch (key)
                                        {
                                            case "Voucher_Type":
                                                debitNotesEntity.VoucherType = row[part].ToString();
                                                break;
                                            case "Invoice_Date":
                                                // Convert.ToDateTime throws on a cell that does not
                                                // convert to a date, which aborts the whole load;
                                                // the same holds for Debit_Note_Date.
                                                debitNotesEntity.InvoiceDate = Convert.ToDateTime(row[part]);
                                                break;
                                            case "Invoice_Number":
                                                debitNotesEntity.InvoiceNumber = row[part].ToString();
                                                break;
                                            case "Supplier_Name":
                                                debitNotesEntity.SupplierName = row[part].ToString();
                                                break;
                                            case "Supplier_GSTIN":
                                                debitNotesEntity.SupplierGstIn = row[part].ToString();
                                                break;
                                            case "Place_of_Supply":
                                                debitNotesEntity.PlaceOfSupply = row[part].ToString();
                                                break;
                                            case "Narration":
                                                // Narration is appended rather than replaced, with
                                                // no separator. Each mapped column and each further
                                                // row of the same note adds its text, so
                                                // Desc,Invoice Type joins both cells directly.
                                                debitNotesEntity.Narration += row[part].ToString();
                                                break;
                                            case "Debit_Note_Date":
                                                debitNotesEntity.DebitNoteDate = Convert.ToDateTime(row[part]);
                                                break;
                                            case "Debit_Note_Number":
                                                debitNotesEntity.DebitNoteNumber = row[part].ToString();
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // A matched entity was changed in place through its reference, so only new
                    // ones are added.
                    if (!isEntityPresent)
                    {
                        debitNotesEntities.Add(debitNotesEntity);
                    }
                    // Only rows processed in the debit-note section become prevRow.
                    prevRow = row;
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while populating purchase with inventory entities from marg dt. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Load Marg Field Mapping Map.
        /// </summary>
        private void LoadMargFieldMappingMap()
        {
            try
            {
                // Rebuilt from MargFieldMappingList, which SaveMargFieldMapping has just set; for
                // a repeated PririRa name the last entry wins.
                MargFieldMappingMap = new();
                foreach (MargFieldMapping margFieldMapping in MargDataSettings.MargFieldMappingList)
                {
                    MargFieldMappingMap[margFieldMapping.PririRaColumnName] = margFieldMapping.MargColumnName;
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while loading marg field mapping map. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Get Data Table For Marg File.
        /// </summary>
        /// <returns></returns>
        private DataTable GetDataTableForMargFile()
        {
            try
            {
                var extension = Path.GetExtension(MargDataSettings.MargFileName);
                if (string.IsNullOrWhiteSpace(extension))
                {
                    // A missing extension is only logged. Its empty string matches no case below,
                    // and the method returns null.
                    _logger.Info("File has invalid extension.");
                }
                DataTable result = null;

                // ToUpper makes the match case-insensitive; an extension other than .xls, .xlsx or
                // .csv leaves result null.
                switch (extension.ToUpper())
                {
                    case ".XLS":
                    case ".XLSX":
                        {
                            ExcelDataHelper excelDataHelper = new ExcelDataHelper();
                            // Only the first table of the returned data set is used. Both readers
                            // feed the same header processing, which also appends the new names to
                            // Columns.
                            result = excelDataHelper.ReadExcelDataV1(MargDataSettings.MargFileName, true).Tables[0];
                            ProcessMargGstr2DebitNotesDataTable(result);
                            break;
                        }
                    case ".CSV":
                        {
                            CsvDataHelper csvDataHelper = new CsvDataHelper();
                            result = csvDataHelper.ReadExcelData(MargDataSettings.MargFileName);
                            ProcessMargGstr2DebitNotesDataTable(result);
                            break;
                        }
                }

                return result;
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting datatable for marg file. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Save Marg Field Mapping.
        /// </summary>
        private void SaveMargFieldMapping()
        {
            try
            {
                // Each box with a selection becomes one entry, joining its selected names with
                // commas in SelectedItems order; Desc and GSTIN give Desc,GSTIN. A box with
                // nothing selected writes no entry, so that field is filled from no column.
                List<MargFieldMapping> margFieldMappingList = new();
                if (cbInvoiceDate.SelectedItems != null && cbInvoiceDate.SelectedItems.Any())
                {
                    var margColumnNames = cbInvoiceDate.SelectedItems.Select(v => v.ToString()).ToList();
                    margFieldMappingList.Add(new MargFieldMapping("Invoice_Date", string.Join(",", margColumnNames)));
                }

                if (cbInvoiceNumber.SelectedItems != null && cbInvoiceNumber.SelectedItems.Any())
                {
                    var margColumnNames = cbInvoiceNumber.SelectedItems.Select(v => v.ToString()).ToList();
                    margFieldMappingList.Add(new MargFieldMapping("Invoice_Number", string.Join(",", margColumnNames)));
                }

                if (cbSupplierName.SelectedItems != null && cbSupplierName.SelectedItems.Any())
                {
                    var margColumnNames = cbSupplierName.SelectedItems.Select(v => v.ToString()).ToList();
                    margFieldMappingList.Add(new MargFieldMapping("Supplier_Name", string.Join(",", margColumnNames)));
                }

                if (cbSupplierGSTIN.SelectedItems != null && cbSupplierGSTIN.SelectedItems.Any())
                {
                    var margColumnNames = cbSupplierGSTIN.SelectedItems.Select(v => v.ToString()).ToList();
                    margFieldMappingList.Add(new MargFieldMapping("Supplier_GSTIN", string.Join(",", margColumnNames)));
                }

                if (cbPlaceOfSupply.SelectedItems != null && cbPlaceOfSupply.SelectedItems.Any())
                {
                    var margColumnNames = cbPlaceOfSupply.SelectedItems.Select(v => v.ToString()).ToList();
                    margFieldMappingList.Add(new MargFieldMapping("Place_of_Supply", string.Join(",", margColumnNames)));
                }

                if (cbNarration.SelectedItems != null && cbNarration.SelectedItems.Any())
                {
                    var margColumnNames = cbNarration.SelectedItems.Select(v => v.ToString()).ToList();
                    margFieldMappingList.Add(new MargFieldMapping("Narration", string.Join(",", margColumnNames)));
                }

                if (cbDebitNoteDate.SelectedItems != null && cbDebitNoteDate.SelectedItems.Any())
                {
                    var margColumnNames = cbDebitNoteDate.SelectedItems.Select(v => v.ToString()).ToList();
                    margFieldMappingList.Add(new MargFieldMapping("Debit_Note_Date", string.Join(",", margColumnNames)));
                }

                if (cbDebitNoteNumber.SelectedItems != null && cbDebitNoteNumber.SelectedItems.Any())
                {
                    var margColumnNames = cbDebitNoteNumber.SelectedItems.Select(v => v.ToString()).ToList();
                    margFieldMappingList.Add(new MargFieldMapping("Debit_Note_Number", string.Join(",", margColumnNames)));
                }

                // Replaces the settings' list that LoadMargFieldMappingMap reads when the entities
                // are built.
                MargDataSettings.MargFieldMappingList = margFieldMappingList;

                IUIHelper uIHelper = new UIHelper();
                // Delete runs before Add for the same CompanyId, and the new list is stored with
                // the current Windows user name; PopulateMargFields reads it back on the next
                // Load.
                uIHelper.DeleteMargGSTR2DebitNotesFieldMappings(CompanyId);
                uIHelper.AddMargGSTR2DebitNotesFieldMapping(CompanyId, margFieldMappingList, Environment.UserName);
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while saving marg field mappings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }

        /// <summary>
        /// Get Default Marg Field Mappings.
        /// </summary>
        /// <returns>Default Marg Field Mappings.</returns>
        private List<MargFieldMapping> GetDefaultMargFieldMappings()
        {
            try
            {
                // Used only when nothing is saved for the company. The names must equal the
                // processed column names exactly to be preselected. Order_Id has no box and is
                // ignored, and Place_of_Supply and Narration start empty.
                return new()
                    {
                        new MargFieldMapping("Supplier_Name", "Desc"),
                        new MargFieldMapping("Invoice_Number", "Invoice No."),
                        new MargFieldMapping("Invoice_Date", "Invoice Date"),
                        new MargFieldMapping("Order_Id", "Invoice No."),
                        new MargFieldMapping("Supplier_GSTIN", "GSTIN"),
                        new MargFieldMapping("Debit_Note_Date", "Invoice Date"),
                        new MargFieldMapping("Debit_Note_Number", "Invoice No.")
                    };
            }
            catch (Exception ex)
            {
                _logger.Error($"Exception while getting default marg field mappings. Exception: {ExceptionUtility.GetExceptionDetail(ex)}");
                throw;
            }
        }
    }
}
