/*
 * Lets the user pick a threshold criterion and value for GSTR1 e-invoice total differences and
 * hands the result back through an event. The constructor stores a settings object, and Load fills
 * the criteria list and copies that object's values into the controls. Changing the criterion
 * resets the numeric box's range and decimals. Apply writes the controls back into the same
 * settings object, raises Gstr1TotalDifferenceSettingsSaved with it and closes the form; each
 * handler logs its failures and shows a generic error dialog.
 */
using BusinessEntity.GSTR1;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Utility;

namespace JaldeTix.Tally.GSTR1.EInvoice
{
    public partial class Gstr1EInvoiceTotalDifferenceSettingsForm : Form
    {
        #region Field(s)
        private readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region Property(ies)
        /// <summary>
        /// Holds the caller's object, and Apply writes into this same instance, so the caller sees
        /// the changes even without handling the event. It may be null, in which case Apply creates
        /// a new one.
        /// </summary>
        public BusinessEntity.GSTR1.Gstr1EInvoiceTotalDifferenceSettings Gstr1TotalDifferenceSettings { get; set; }
        /// <summary>
        /// Raised by Apply with a Gstr1EInvoiceTotalDifferenceSettingsEventArgs as e, so
        /// subscribers must cast e to read the settings.
        /// </summary>
        public event EventHandler Gstr1TotalDifferenceSettingsSaved;
        #endregion

        #region Constructor(s)
        /// <summary>
        /// A null argument is accepted; Load then leaves the controls at their defaults.
        /// </summary>
        public Gstr1EInvoiceTotalDifferenceSettingsForm(Gstr1EInvoiceTotalDifferenceSettings gstr1TotalDifferenceSettings)
        {
            InitializeComponent();
            Gstr1TotalDifferenceSettings = gstr1TotalDifferenceSettings;
        }
        #endregion

        #region Common Functions
        /// <summary>
        /// With showDetailException true the given message is shown; otherwise a fixed support
        /// message replaces it. The handlers below pass false, so exception text reaches only the
        /// log. A failure to show the dialog is logged and rethrown.
        /// </summary>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                if (showDetailException)
                {
                    MessageBox.Show(message, "ERROR", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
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
                // These strings double as the stored ThresholdCriteria values. With a plain string
                // list as DataSource, SelectedValue is the string itself, and both Load and the
                // index-change handler match on this exact text.
                var thresholdCriterias = new List<string>
                {
                    "Threshold Actual Value",
                    "Threshold %"
                };
                cbThresholdCriteria.DataSource = thresholdCriterias;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while popuating threshold criteria combo. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }
        #endregion

        #region Event Handler(s)
        private void Gstr1TotalDifferenceSettings_Load(object sender, EventArgs e)
        {
            try
            {
                // The list must be bound before SelectedValue is assigned, or the stored criterion
                // has nothing to match.
                PopulateThresholdCriteriaCombo();
                if (Gstr1TotalDifferenceSettings != null)
                {
                    cbThresholdCriteria.SelectedValue = Gstr1TotalDifferenceSettings.ThresholdCriteria;
                    sfNumericThresholdValue.Value = Gstr1TotalDifferenceSettings.ThresholdValue;
                }
            }
            catch (Exception ex)
            {
                var exceptionMessage = "Exception while loading GSTR1 Total Difference Settings form. Excption: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
            }
        }

        private void btnApplyThreshold_Click(object sender, EventArgs e)
        {
            try
            {
                // Checked before the settings object is touched, so an unselected combo leaves it
                // unchanged and the form open.
                if (cbThresholdCriteria.SelectedValue == null)
                {
                    ShowErrorMessage("Kindly select the threshould criteria value.", true);
                    return;
                }

                if(Gstr1TotalDifferenceSettings == null)
                {
                    Gstr1TotalDifferenceSettings = new BusinessEntity.GSTR1.Gstr1EInvoiceTotalDifferenceSettings();
                }
                Gstr1TotalDifferenceSettings.ThresholdCriteria = cbThresholdCriteria.SelectedValue.ToString();
                // Value is nullable. If the box is empty, reading .Value throws, the catch below
                // logs it and shows the generic message, and the form stays open, though
                // ThresholdCriteria has already been updated.
                Gstr1TotalDifferenceSettings.ThresholdValue = sfNumericThresholdValue.Value.Value;
                // Skipped when nobody has subscribed; the settings are still updated in place.
                if (Gstr1TotalDifferenceSettingsSaved != null)
                {
                    Gstr1TotalDifferenceSettingsSaved(this, new Gstr1EInvoiceTotalDifferenceSettingsEventArgs(Gstr1TotalDifferenceSettings));
                }
                // Closing only after the event lets subscribers run while the form is still open.
                Close();
            }
            catch (Exception ex)
            {
                var exceptionMessage = "Exception while applying threshold form. Excption: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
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
                var exceptionMessage = "Exception while closing the form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
            }
        }

        private void cbThresholdCriteria_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The null-conditional call sends an empty selection to the else branch. For
                // example, choosing Threshold % allows 0 to 100 with two decimals, such as 12.50,
                // while the other criterion allows whole numbers from 0 to 1000.
                if ("Threshold %".Equals(cbThresholdCriteria.SelectedValue?.ToString()))
                {
                    sfNumericThresholdValue.MinValue = 0;
                    sfNumericThresholdValue.MaxValue = 100;
                    sfNumericThresholdValue.NumberFormatInfo = new System.Globalization.NumberFormatInfo() { NumberDecimalDigits = 2 };
                    sfNumericThresholdValue.FormatMode = Syncfusion.WinForms.Input.Enums.FormatMode.RoundTrip;
                }
                else
                {
                    sfNumericThresholdValue.MinValue = 0;
                    sfNumericThresholdValue.MaxValue = 1000;
                    sfNumericThresholdValue.NumberFormatInfo = new System.Globalization.NumberFormatInfo() { NumberDecimalDigits = 0 };
                    sfNumericThresholdValue.FormatMode = Syncfusion.WinForms.Input.Enums.FormatMode.Standard;
                }
            }
            catch (Exception ex)
            {
                var exceptionMessage = "Exception while changing threshold criteria selected index changed. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
            }
        }
        #endregion
    }
}
