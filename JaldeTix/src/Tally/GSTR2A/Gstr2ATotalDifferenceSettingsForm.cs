/*
 * Dialog that edits a threshold setting made of a criterion, picked from two fixed strings, and a
 * numeric value. The caller hands in a settings object or null. On Load the combo is filled and,
 * when settings exist, preset from them. Changing the criterion resets the numeric box's range and
 * format. Apply checks the selection, writes both values into the settings object, raises the
 * saved event and closes. Handler errors are logged and shown to the user, not rethrown.
 */
using BusinessEntity.GSTR2A;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Utility;

namespace JaldeTix.Tally.GSTR2A
{
    public partial class Gstr2ATotalDifferenceSettingsForm : Form
    {
        /// <summary>
        /// Apply writes into this same instance, so a non-null object from the constructor is
        /// changed in place for the caller; a null one is replaced by a new instance.
        /// </summary>
        public Gstr2ATotalDifferenceSettings Gstr2ATotalDifferenceSettings { get; set; }
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Raised only from Apply, after both values are written, with event args wrapping the
        /// settings object.
        /// </summary>
        public event EventHandler Gstr2ATotalDifferenceSettingsSaved;
        /// <summary>
        /// The settings may be null; Load and Apply both handle that case.
        /// </summary>
        public Gstr2ATotalDifferenceSettingsForm(Gstr2ATotalDifferenceSettings gstr2ATotalDifferenceSettings)
        {
            InitializeComponent();
            this.Gstr2ATotalDifferenceSettings = gstr2ATotalDifferenceSettings;
        }

        /// <summary>
        /// With showDetailException true the given message is shown; with false the message is
        /// dropped and fixed support text appears instead. A failure while showing the box is
        /// logged and rethrown.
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

        private void PopulateThresholdCriteriaCombo()
        {
            try
            {
                // These literals are matched elsewhere: "Threshold %" is compared in
                // cbThresholdCriteria_SelectedIndexChanged, and the saved ThresholdCriteria is
                // selected by value on Load, so renaming one needs both places changed.
                List<string> thresholdCriteriaList = new List<string> { "Threshold Actual Value", "Threshold %" };
                this.cbThresholdCriteria.DataSource = thresholdCriteriaList;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while popuating threshold criteria combo. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        private void Gstr2ATotalDifferenceSettings_Load(object sender, EventArgs e)
        {
            try
            {
                PopulateThresholdCriteriaCombo();
                // With null settings the combo and the numeric box keep their defaults.
                if (Gstr2ATotalDifferenceSettings != null)
                {
                    // Setting the criterion first lets the selection handler set MinValue and
                    // MaxValue before the stored value is assigned.
                    this.cbThresholdCriteria.SelectedValue = Gstr2ATotalDifferenceSettings.ThresholdCriteria;
                    this.sfNumericThresholdValue.Value = Gstr2ATotalDifferenceSettings.ThresholdValue;
                }
            }
            catch (Exception ex)
            {
                // The full detail goes only to the log; ShowErrorMessage is called without the
                // flag, so the user sees the generic support text.
                string excDetail = "Exception while loading GSTR2A Total Difference Settings form. Excption: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(excDetail);
                ShowErrorMessage(excDetail);
            }
        }

        private void btnApplyThreshold_Click(object sender, EventArgs e)
        {
            try
            {
                // A missing selection shows this exact message and leaves the form open, with no
                // event raised.
                if (this.cbThresholdCriteria.SelectedValue == null)
                {
                    ShowErrorMessage("Kindly select the threshould criteria value.", true);
                    return;
                }
                if (Gstr2ATotalDifferenceSettings == null)
                {
                    Gstr2ATotalDifferenceSettings = new Gstr2ATotalDifferenceSettings();
                }
                Gstr2ATotalDifferenceSettings.ThresholdCriteria = this.cbThresholdCriteria.SelectedValue.ToString();
                // The control's value is cast straight to double; no scaling is done here in
                // Percent mode.
                Gstr2ATotalDifferenceSettings.ThresholdValue = (double)this.sfNumericThresholdValue.Value;
                // Raised before Close so subscribers see the filled settings while the dialog
                // still exists; with no subscribers the null-conditional call does nothing.
                Gstr2ATotalDifferenceSettingsSaved?.Invoke(this, new Gstr2ATotalDifferenceSettingsEventArgs(Gstr2ATotalDifferenceSettings));
                this.Close();
            }
            catch (Exception ex)
            {
                string excDetail = "Exception while applying threshold form. Excption: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(excDetail);
                ShowErrorMessage(excDetail);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                string excDetail = "Exception while closing the form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(excDetail);
                ShowErrorMessage(excDetail);
            }
        }

        private void cbThresholdCriteria_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Every value other than "Threshold %" takes the actual-value branch.
                if ("Threshold %".Equals(this.cbThresholdCriteria.SelectedValue.ToString()))
                {
                    // Percent mode allows 0 to 100 with two decimals, for example 12.50.
                    this.sfNumericThresholdValue.MinValue = 0.00;
                    this.sfNumericThresholdValue.MaxValue = 100.00;
                    this.sfNumericThresholdValue.NumberFormatInfo = new System.Globalization.NumberFormatInfo() { NumberDecimalDigits = 2 };
                    this.sfNumericThresholdValue.FormatMode = Syncfusion.WinForms.Input.Enums.FormatMode.Percent;
                }
                else
                {
                    // Actual-value mode allows 0 to 1000 in whole numbers, with no decimal digits
                    // shown.
                    this.sfNumericThresholdValue.MinValue = 0.00;
                    this.sfNumericThresholdValue.MaxValue = 1000.00;
                    this.sfNumericThresholdValue.NumberFormatInfo = new System.Globalization.NumberFormatInfo() { NumberDecimalDigits = 0 };
                    this.sfNumericThresholdValue.FormatMode = Syncfusion.WinForms.Input.Enums.FormatMode.Numeric;
                }
            }
            catch (Exception ex)
            {
                string excDetail = "Exception while changing threshold criteria selected index changed. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(excDetail);
                ShowErrorMessage(excDetail);
            }
        }
    }
}
