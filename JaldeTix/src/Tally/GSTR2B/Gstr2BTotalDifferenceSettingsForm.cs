/*
 * Edits a total-difference threshold setting: on load it fills the criteria combo and copies any
 * existing settings into the controls. Choosing a criterion sets the allowed range and display
 * format of the numeric box. Apply writes the chosen criterion and value back into the settings
 * object, raises Gstr2BTotalDifferenceSettingsSaved with that object, and closes the form. Each
 * event handler logs failures and shows a generic error dialog; the exception detail goes only to
 * the log.
 */
using BusinessEntity.GSTR2B;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Utility;
using Syncfusion.WinForms.Controls;
using System.Globalization;

namespace JaldeTix.Tally.GSTR2B
{
    public partial class Gstr2BTotalDifferenceSettingsForm : Form
    {
        /// <summary>
        /// The caller's instance is edited in place by Apply; it may be null, in which case Apply
        /// creates a new one.
        /// </summary>
        public Gstr2BTotalDifferenceSettings Gstr2BTotalDifferenceSettings { get; set; }

        public Gstr2BTotalDifferenceSettingsForm(Gstr2BTotalDifferenceSettings gstr2BTotalDifferenceSettings)
        {
            InitializeComponent();
            Gstr2BTotalDifferenceSettings = gstr2BTotalDifferenceSettings;
        }
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Shows error message.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="showDetailException"></param>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                // Only validation messages pass true; the handlers below pass exception details
                // without the flag, so the user sees the generic text.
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
                this._logger.Error("Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                // Rethrown after logging, so a failure to show the dialog leaves the calling
                // handler's catch block.
                throw;
            }
        }

        /// <summary>
        /// Populates threshold criteriea combo.
        /// </summary>
        private void PopulateThresholdCriteriaCombo()
        {
            try
            {
                // These exact strings are stored in ThresholdCriteria and matched in
                // cbThresholdCriteria_SelectedIndexChanged, so renaming "Threshold %" here also
                // requires changing that comparison.
                List<string> thresholdCriterias = new List<string>() { "Threshold Actual Value", "Threshold %"};

                cbThresholdCriteria.DataSource = thresholdCriterias;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while popuating threshold criteria combo. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void Gstr2BTotalDifferenceSettings_Load(object sender, EventArgs e)
        {
            try
            {
                // The list must be bound before SelectedValue is assigned, since only a value
                // present in the data source can be selected.
                this.PopulateThresholdCriteriaCombo();

                if (Gstr2BTotalDifferenceSettings != null)
                {
                    // The criterion is set before the value so that the selection-change handler
                    // can set the range and format first.
                    cbThresholdCriteria.SelectedValue = Gstr2BTotalDifferenceSettings.ThresholdCriteria;
                    sfNumericThresholdValue.Value = Gstr2BTotalDifferenceSettings.ThresholdValue;
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while loading GSTR2B Total Difference Settings form. Excption: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);

                this.ShowErrorMessage(message); ;
            }
        }
        public event EventHandler Gstr2BTotalDifferenceSettingsSaved;

        private void btnApplyThreshold_Click(object sender, EventArgs e)
        {
            try
            {
                // With no criterion selected, the settings are left untouched and the form stays
                // open.
                if(cbThresholdCriteria.SelectedValue == null)
                {
                    this.ShowErrorMessage("Kindly select the threshould criteria value.", showDetailException: true);
                    return;
                }

                // A new settings object is created only when the form was opened without one; the
                // event then carries that new object.
                if (Gstr2BTotalDifferenceSettings == null)
                {
                    Gstr2BTotalDifferenceSettings = new Gstr2BTotalDifferenceSettings();
                }
                Gstr2BTotalDifferenceSettings.ThresholdCriteria = cbThresholdCriteria.SelectedValue.ToString();
                // Value is nullable; if the box is empty, .Value throws. The catch logs this and
                // shows the generic dialog, and the form stays open.
                Gstr2BTotalDifferenceSettings.ThresholdValue = sfNumericThresholdValue.Value.Value;

                if (Gstr2BTotalDifferenceSettingsSaved != null)
                {
                    // The event args wrap the same instance held in the property, not a copy.
                    Gstr2BTotalDifferenceSettingsSaved(this, new Gstr2BTotalDifferenceSettingsEventArgs(Gstr2BTotalDifferenceSettings));
                }

                // Close runs only after every subscriber returns; if a subscriber throws, the form
                // stays open.
                Close();
            }
            catch (Exception ex)
            {
                string message = "Exception while applying threshold form. Excption: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);

                this.ShowErrorMessage(message); ;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                string message = "Exception while closing the form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(message);
                ShowErrorMessage(message); ;
            }
        }

        private void cbThresholdCriteria_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // If SelectedValue is null, ToString throws and the catch logs it and shows the
                // generic dialog. For "Threshold %", a value such as 12.5 is allowed within 0 to
                // 100 with two decimals. The actual-value criterion allows 0 to 1000 with no
                // decimals.
                if ("Threshold %".Equals(cbThresholdCriteria.SelectedValue.ToString()))
                {
                    sfNumericThresholdValue.MinValue = 0;
                    sfNumericThresholdValue.MaxValue = 100;
                    sfNumericThresholdValue.NumberFormatInfo = new NumberFormatInfo() { NumberDecimalDigits = 2};
                    sfNumericThresholdValue.FormatMode = Syncfusion.WinForms.Input.Enums.FormatMode.Percent;
                }
                else
                {
                    sfNumericThresholdValue.MinValue = 0;
                    sfNumericThresholdValue.MaxValue = 1000;
                    sfNumericThresholdValue.NumberFormatInfo = new NumberFormatInfo() { NumberDecimalDigits = 0 };
                    sfNumericThresholdValue.FormatMode = Syncfusion.WinForms.Input.Enums.FormatMode.Numeric;
                }
            }
            catch (Exception ex)
            {
                string message = "Exception while changing threshold criteria selected index changed. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                this._logger.Error(message);
                ShowErrorMessage(message); ;
            }
        }
    }
}
