/*
 * Shows the units passed in a grid where the user can edit them, then creates each one by sending
 * an XML request through the UI helper and writing the outcome back onto the row. The constructor
 * checks its inputs, takes the company from the metadata and resets every unit to "NotStarted".
 * Load then binds the grid and adds the columns. The Create handler walks the grid's records,
 * builds a request from an embedded template for each one and records the returned status. It then
 * rebinds the grid and raises NewUnitCreated with the names that ended up "Created", while the
 * style handlers colour rows and status cells.
 */
using JaldeTix.Helper;
using JaldeTix.Helper.Grid;
using JaldeTix.Helper.Interface;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid.Events;
using Syncfusion.WinForms.DataGrid.Interactivity;
using Syncfusion.WinForms.ListView.Enums;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Utility;
using BusinessEntity;
using BusinessEntity.Interface;
using Syncfusion.WinForms.DataGrid;
using JaldeTix.Helper.Interface;

namespace JaldeTix
{
    public partial class CreateNewUnitForm : Form
    {
        /// <summary>
        /// The grid is bound to this list, and the Create handler reads these same objects back
        /// through View.Records, so edits made in the grid reach the requests.
        /// </summary>
        private List<UnitCreation> MissingUnits { get; set; } = new List<UnitCreation>();
        private static readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set once in the constructor from EntityMetadata.Company; its CompanyName is substituted
        /// into every unit request.
        /// </summary>
        private CompanyMaster Company;
        #region updated
        private global::Utility.Interface.IStringUtility stringUtility = new StringUtility();
        private IEntityMetadata EntityMetadata;
        private JaldeTix.Helper.Interface.IUIHelper uiHelper;
        /// <summary>
        /// Raised at most once per Create click, after the loop, with the names of units whose
        /// status became "Created"; the list can be empty.
        /// </summary>
        public event EventHandler<NewUnitEventArgs> NewUnitCreated;
        #endregion



        /// <summary>
        /// InitializeComponent runs before the checks, so a bad argument throws after the controls
        /// already exist. UnitCreation is a class (it is used with "as"), so setting Status here
        /// also changes the caller's objects.
        /// </summary>
        public CreateNewUnitForm(JaldeTix.Helper.Interface.IUIHelper uiHelper, IEntityMetadata entityMetadata, List<UnitCreation> missingUnits)
        {

            InitializeComponent();
            if (missingUnits == null)
            {
                throw new Exception("Kindly provide missing units.");
            }
            if (entityMetadata == null)
            {
                throw new Exception("EntityMetadata is null");
            }
            if (entityMetadata.Company == null)
            {
                throw new Exception("Company is null");
            }
            this.EntityMetadata = entityMetadata;
            this.Company = EntityMetadata.Company;
            this.uiHelper = uiHelper;
            // Distinct uses UnitCreation's own equality, so only entries it treats as equal
            // collapse into one row.
            missingUnits = missingUnits.Distinct().ToList();
            foreach (var missingUnit in missingUnits)
            {
                missingUnit.Status = "NotStarted";
                this.MissingUnits.Add(missingUnit);
            }



        }

        /// <summary>
        /// Logs and rethrows, so a failed check ends up in btnCreate_Click's catch and shows the
        /// generic error text instead of the mismatch message.
        /// </summary>
        private bool IsTallyAndPririRaCompanyMatch()
        {
            try
            {
                return uiHelper.IsTallyAndPririRaCompanyMatch(EntityMetadata);
            }
            catch (Exception exception)
            {
                _logger.Error("Exception while matching Tally and PririRa Company. Exception: " + ExceptionUtility.GetExceptionDetail(exception));
                throw;
            }
        }
        /// <summary>
        /// Sends one request per grid record, in grid view order, and updates that record's Status
        /// and StatusComments from the response. An exception anywhere stops the loop. Units
        /// already sent keep their new status, but the grid is not rebound and no event is raised.
        /// </summary>
        private void btnCreate_Click(object sender, EventArgs e)
        {
            try
            {
                //Check Tally and PririRa CompanyName
                if (!IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly save the file and refresh the Company in PririRa.", true);
                    return;
                }

                List<string> unitCreated = new List<string>();
                var records = missingUnitsGrid.View.Records;
                if (records != null)
                {
                    foreach (var record in records)
                    {



                        TallyResponse tallyResponse = null;

                        var unit = record.Data as UnitCreation;
                        string request = string.Empty;
                        #region updated
                        request = CreateUnitCreationRequest(unit);
                        if (!String.IsNullOrWhiteSpace(request))
                        {
                            tallyResponse = uiHelper.SendRequest(request);
                        }
                        #endregion


                        // Tally's "Uploaded" is shown as "Created"; any other status passes
                        // through unchanged. For example, "Uploaded" becomes "Created" and the
                        // name is added to unitCreated, while "Failed" stays "Failed" and is
                        // painted red.
                        unit.Status = tallyResponse.Status.Equals("Uploaded") ? "Created" : tallyResponse.Status;
                        unit.StatusComments = tallyResponse.StatusComments;
                        if ("Created".Equals(unit.Status))
                        {
                            unitCreated.Add(unit.Name);
                        }
                    }
                }

                // Rebinding to MissingUnits puts the updated Status and StatusComments in front of
                // the user before the success dialog.
                BindGrid();
                ShowSuccessMessage("Units are created successfully.");

                var args = new NewUnitEventArgs(unitCreated);
                if (NewUnitCreated != null)
                {
                    NewUnitCreated.Invoke(this, args);
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while creating the units. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);

                ShowErrorMessage(message);
            }
        }
        /// <summary>
        /// Reads the embedded template again on each call, then replaces its placeholders with the
        /// company and unit values. The text values go through HandleSpecialCharacterForRequest
        /// before insertion. DecimalPlaces is inserted with ToString and not escaped. Template
        /// errors are logged and rethrown to the Create handler.
        /// </summary>
        private string CreateUnitCreationRequest(UnitCreation unit)
        {
            try
            {
                // The resource name must match the template's embedded path; if it does not, the
                // stream is null and the reader constructor throws.
                StreamReader streamReaderRequestTemplate = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("JaldeTix.XmlRequestTemplate.UnitCreation.xml"));
                string requestString = string.Empty;
                using (streamReaderRequestTemplate)
                {
                    requestString = streamReaderRequestTemplate.ReadToEnd();
                }
                requestString = requestString.Replace("@CompanyName", stringUtility.HandleSpecialCharacterForRequest(Company.CompanyName));
                requestString = requestString.Replace("@UnitName", stringUtility.HandleSpecialCharacterForRequest(unit.Name));
                requestString = requestString.Replace("@UnitFormalName", stringUtility.HandleSpecialCharacterForRequest(unit.FormalName));
                requestString = requestString.Replace("@UnitQuanityCode", stringUtility.HandleSpecialCharacterForRequest(unit.Code));
                requestString = requestString.Replace("@Decimalplaces", unit.DecimalPlaces.ToString());
                return requestString;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting creating ledger request. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        /// <summary>
        /// Only when showDetailException is true does the user see the given message. Otherwise a
        /// fixed support notice is shown, and the detail exists only in the log written by the
        /// caller.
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
        /// Closing runs the form's normal close and dispose path; any exception is logged and
        /// reported with the generic message.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception exception)
            {
                string message = "Exception while closing the form. Exception: " + ExceptionUtility.GetExceptionDetail(exception);
                _logger.Error(message);

                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Columns are added in code because AutoGenerateColumns is false. Each MappingName must
        /// match a UnitCreation property name exactly, or that column shows nothing.
        /// </summary>
        private void CreateNewUnitForm_Load(object sender, EventArgs e)
        {
            try
            {
                CenterToScreen();
                if (EntityMetadata != null && !String.IsNullOrWhiteSpace(EntityMetadata.CompanyName))
                {
                    // The title shows the company name and the Tally port, so the user can tell
                    // which company the units will go to.
                    Text = EntityMetadata.CompanyName + " - Create Unit - ODBC Port: " + EntityMetadata.TallyServerPort;
                }
                missingUnitsGrid.AutoGenerateColumns = false;
                #region ClipboardController
                // Replaces the grid's default clipboard handling with the helper's column-wise
                // controller for copy and paste.
                ColumnWiseGridClipboardController controller = new ColumnWiseGridClipboardController(missingUnitsGrid);
                missingUnitsGrid.ClipboardController = controller; //Assigns clipboard controller to the grid
                #endregion


                // Set the behavior of the column sizing
                this.missingUnitsGrid.AutoSizeColumnsMode = AutoSizeColumnsMode.Fill;
                // The grid is bound before the columns are added; the rows appear once the columns
                // exist.
                BindGrid();
                NumberFormatInfo new_fi = (System.Windows.Forms.Application.CurrentCulture.NumberFormat.Clone() as NumberFormatInfo);
                new_fi.PercentDecimalDigits = 2;
                new_fi.PercentDecimalSeparator = ".";


                this.missingUnitsGrid.Columns.Add(new GridTextColumn() { MappingName = "Name", Width = 180, HeaderText = "Name" });
                this.missingUnitsGrid.Columns.Add(new GridTextColumn() { MappingName = "FormalName", Width = 180, HeaderText = "FormalName" });


                #region NumberColumns
                // The Code column is a combo box whose choices come from UnitCreationCodeSelector.
                // DropDown style with SuggestAppend still lets the user type a code that is not in
                // the list.
                this.missingUnitsGrid.Columns.Add(new GridComboBoxColumn() { MappingName = "Code", Width = 200, HeaderText = "Code", ValueMember = "Code", DisplayMember = "Code", IDataSourceSelector = new UnitCreationCodeSelector(), DropDownStyle = DropDownStyle.DropDown, AutoCompleteMode = AutoCompleteMode.SuggestAppend });
                this.missingUnitsGrid.Columns.Add(new GridTextColumn() { MappingName = "DecimalPlaces", Width = 200, HeaderText = "DecimalPlaces" });


                this.missingUnitsGrid.Columns.Add(new GridTextColumn() { MappingName = "Status", Width = 200, HeaderText = "Status" });
                this.missingUnitsGrid.Columns.Add(new GridTextColumn() { MappingName = "StatusComments", Width = 260, HeaderText = "StatusComments" });
                #endregion

            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while loading the creating missing unit names forms. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }

        private void BindGrid()
        {
            try
            {
                missingUnitsGrid.DataSource = MissingUnits;
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while binding the missing units grid. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                throw;
            }
        }
        /// <summary>
        /// Only data rows (DefaultRow) with an even RowIndex get the Ivory background; header,
        /// filter and odd rows keep the grid default. This gives alternating row shading.
        /// </summary>
        private void missingUnitsGrid_QueryRowStyle(object sender, QueryRowStyleEventArgs e)
        {
            try
            {
                if (e.RowType == RowType.DefaultRow && e.RowIndex % 2 == 0)
                {
                    e.Style.BackColor = Color.Ivory;
                }
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while apply row style on missing units grid. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// The colour is chosen by exact, case-sensitive text in the Status column. "Created" is
        /// green, "Failed" is red, and any other value, such as "NotStarted", keeps the default
        /// style.
        /// </summary>
        private void missingUnitsGrid_QueryCellStyle(object sender, QueryCellStyleEventArgs e)
        {
            try
            {
                if ("Status" == e.Column.MappingName)
                {
                    if ("Created".Equals(e.DisplayText))
                    {
                        e.Style.BackColor = Color.Green;
                        e.Style.TextColor = Color.White;
                    }
                    else if ("Failed".Equals(e.DisplayText))
                    {
                        e.Style.BackColor = Color.Red;
                        e.Style.TextColor = Color.White;
                    }
                }
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while apply cell style on missing units grid. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }

    }

}
