/*
 * Builds a generic screen for loading vouchers from a file. The constructor lays out a file box
 * and one combo per entry of the parallel names and labels arrays. On load, every combo is filled
 * with all ledger names and its stored choice is restored by combo name. The Load button checks,
 * in order, the company match, the file and that no combo is blank. It then stores the choices,
 * opens the voucher screen and closes itself. Derived classes supply the storage, the voucher
 * screen and optionally the file filter.
 */
using BusinessEntity.Interface;
using BusinessLayer;
using JaldeTix.Helper.Interface;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Utility;
using Utility.Interface;

namespace JaldeTix
{
    /// <summary>
    /// Reads one file into vouchers posted to ledgers chosen on the screen: a file box, one combo
    /// a ledger (named by the key its choice is kept under per company), Load and Close. Load
    /// keeps the choices and opens the screen the file's vouchers are shown on.
    /// </summary>
    public abstract class LedgerFileProcessingForm : Form
    {
        #region Data Attribute

        /// <summary>
        /// Runs in the constructor of this class, so derived forms log under
        /// LedgerFileProcessingForm's name.
        /// </summary>
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        protected IEntityMetadata EntityMetadata;
        protected IFileUtility FileUtility;
        protected IUIHelper UiHelper;
        public Guid CompanyId { get; }
        private readonly string missingFileMessage;

        #endregion

        protected LedgerFileProcessingForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata, string title, string fileLabel, string missingFileMessage, string[] names, string[] labels)
        {
            FileUtility = fileUtility;
            UiHelper = uiHelper;
            EntityMetadata = entityMetadata;
            // Read once at construction, so EntityMetadata.Company must be set before the form is
            // built.
            CompanyId = EntityMetadata.Company.Guid;
            this.missingFileMessage = missingFileMessage;
            // Names and labels are paired by index, so labels needs at least as many entries as
            // names.
            InitializeComponent(title, fileLabel, names, labels);
        }

        /// <summary>The kept ledger choices by combo name; null when there are none.</summary>
        protected abstract Dictionary<string, string> GetSavedLedgers();

        /// <summary>Replaces the kept ledger choices with the combos' names and texts.</summary>
        protected abstract void SaveLedgers();

        /// <summary>The screen showing the vouchers read from the file.</summary>
        protected abstract Form GetVoucherForm(string fileName);

        /// <summary>
        /// Each filter entry is a description, then a pattern. The pattern "*.xls*" matches both
        /// .xls and .xlsx.
        /// </summary>
        protected virtual string FileFilter => "excel files (*.xls,*.xlsx)|*.xls*";

        #region Object Event

        private void LedgerFileProcessingForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Names are sorted with the default string comparer before binding.
                List<string> ledgerNames = new LedgerBL().GetAllLedgers().Select(l => l.Name).OrderBy(n => n).ToList();
                Dictionary<string, string> saved = GetSavedLedgers() ?? new Dictionary<string, string>();
                foreach (var comboBox in comboBoxes)
                {
                    // Each combo gets its own copy of the list, not one shared list object.
                    comboBox.DataSource = ledgerNames.ToList();
                    // The stored choice is looked up by the combo's Name, which is the key given
                    // in the constructor.
                    if (saved.TryGetValue(comboBox.Name, out string ledgerName))
                        comboBox.SelectedItem = ledgerName;
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while loading the " + Text + " Form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                // Without the detail flag, the user sees only a generic message; the full detail
                // goes to the log.
                ShowErrorMessage(message);
            }
        }

        private void btnSelectFile_Click(object sender, EventArgs e)
        {
            // CheckFileExists stops the dialog from returning a path that doesn't exist. The file
            // is still checked again at Load, because the box can be typed into.
            OpenFileDialog openFileDialog = new OpenFileDialog { Title = "Browse " + lblFile.Text, CheckFileExists = true, Filter = FileFilter };
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.txtFile.Text = openFileDialog.FileName;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            try
            {
                if (!UiHelper.IsTallyAndPririRaCompanyMatch())
                {
                    ShowErrorMessage("Tally And PririRa Company is not matching. Kindly refresh the Company in PririRa.", true);
                    return;
                }
                if (string.IsNullOrWhiteSpace(txtFile.Text) || !System.IO.File.Exists(txtFile.Text))
                {
                    ShowErrorMessage(missingFileMessage, true);
                    return;
                }
                // Only the first blank combo is reported, by its AccessibleName, which is its
                // label.
                var blank = comboBoxes.FirstOrDefault(c => string.IsNullOrWhiteSpace(c.Text));
                if (blank != null)
                {
                    ShowErrorMessage("Kindly select the " + blank.AccessibleName + ".", true);
                    return;
                }

                // The saved choice is replaced wholesale: delete first, then add.
                SaveLedgers();
                // The voucher screen is built after the choices are stored. If reading the file
                // throws, the choices stay stored and this form stays open with the error shown.
                GetVoucherForm(txtFile.Text).Show();
                this.Close();
            }
            catch (Exception ex)
            {
                string message = "Exception while handling Load button click event. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                // Here the full exception detail is shown to the user, unlike the load handler.
                ShowErrorMessage(message, true);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>A number cell as it is; a text cell may carry thousands separators or brackets for a minus.</summary>
        protected static decimal ToDecimal(object value)
        {
            // A boxed double is converted directly. Any other type, including decimal and int,
            // goes through its text.
            if (value is double number)
                return Convert.ToDecimal(number);
            // NumberStyles.Any with the invariant culture reads "(1,200.50)" as -1200.50. Null or
            // unreadable text gives 0.
            decimal.TryParse(value?.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out decimal result);
            return result;
        }

        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            MessageBox.Show(showDetailException ? message : "There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion

        #region Windows Form Designer generated code

        private TextBox txtFile;
        private Label lblFile;
        /// <summary>
        /// Protected so derived forms can read the chosen ledger texts by index.
        /// </summary>
        protected Syncfusion.WinForms.ListView.SfComboBox[] comboBoxes;

        /// <summary>
        /// Layout grows with the number of combos. With 3 combos, they sit at y 87, 125 and 163,
        /// the buttons at 210, and the window is 260 high.
        /// </summary>
        private void InitializeComponent(string title, string fileLabel, string[] names, string[] labels)
        {
            this.SuspendLayout();
            this.txtFile = new TextBox { Name = "txtFile", Location = new System.Drawing.Point(200, 46), Size = new System.Drawing.Size(420, 24) };
            var btnSelectFile = new Syncfusion.WinForms.Controls.SfButton { Name = "btnSelectFile", Text = "Browse", Location = new System.Drawing.Point(630, 44), Size = new System.Drawing.Size(88, 28) };
            btnSelectFile.Click += new EventHandler(this.btnSelectFile_Click);
            this.lblFile = new Label { AutoSize = true, Text = fileLabel, ForeColor = System.Drawing.Color.Blue, Location = new System.Drawing.Point(16, 49) };
            this.Controls.Add(new Label { AutoSize = true, Text = title, ForeColor = System.Drawing.Color.DarkGreen, Location = new System.Drawing.Point(16, 12) });
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.txtFile);
            this.Controls.Add(btnSelectFile);
            // Each combo is named by the key its ledger is saved under.
            this.comboBoxes = new Syncfusion.WinForms.ListView.SfComboBox[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                comboBoxes[i] = new Syncfusion.WinForms.ListView.SfComboBox { Name = names[i], AccessibleName = labels[i], Location = new System.Drawing.Point(200, 87 + i * 38), Size = new System.Drawing.Size(420, 28) };
                this.Controls.Add(new Label { AutoSize = true, Text = labels[i], ForeColor = System.Drawing.Color.Blue, Location = new System.Drawing.Point(16, 90 + i * 38) });
                this.Controls.Add(comboBoxes[i]);
            }
            int buttonTop = 96 + names.Length * 38;
            var btnLoad = new Syncfusion.WinForms.Controls.SfButton { Name = "btnLoad", Text = "Load", Location = new System.Drawing.Point(534, buttonTop), Size = new System.Drawing.Size(88, 32) };
            btnLoad.Style.BackColor = System.Drawing.Color.Green;
            btnLoad.Style.ForeColor = System.Drawing.Color.White;
            btnLoad.Click += new EventHandler(this.btnLoad_Click);
            var btnClose = new Syncfusion.WinForms.Controls.SfButton { Name = "btnClose", Text = "Close", Location = new System.Drawing.Point(630, buttonTop), Size = new System.Drawing.Size(88, 32) };
            btnClose.Click += new EventHandler(this.btnClose_Click);
            this.Controls.Add(btnLoad);
            this.Controls.Add(btnClose);
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(740, buttonTop + 50);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = title;
            this.Load += new EventHandler(this.LedgerFileProcessingForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
