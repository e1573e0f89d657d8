/*
 * A small dialog for editing a threshold criterion and value on a Gstr1JsonTotalDifferenceSettings
 * object. The constructor stores the caller's settings, possibly null; on load the criteria combo
 * is filled, then the stored criterion and value are shown. Picking a criterion changes the
 * numeric box's range and format. Apply writes both values back into the same object, creating one
 * if needed, raises Gstr1TotalDifferenceSettingsSaved with it, and closes the form. Each handler
 * logs any exception and shows a generic error box.
 */
using BusinessEntity.GSTR1.JSON;
using log4net;
using Syncfusion.WinForms.Input.Enums;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using Utility;
using Syncfusion.WinForms.Input;
using Syncfusion.WinForms.ListView;
using Syncfusion.WinForms.Controls;

namespace JaldeTix.Tally.GSTR1.Json
{
    public partial class Gstr1JsonTotalDifferenceSettingsForm : Form
    {
        #region    Propertie(s)...
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The instance passed to the constructor, or one created on Apply when it was null; Apply
        /// writes into it, so the caller's own object is changed too.
        /// </summary>
        public Gstr1JsonTotalDifferenceSettings Gstr1JsonTotalDifferenceSettings { get; set; }

        #endregion

        #region    Event(s)...
        /// <summary>
        /// Raised only from Apply, after the settings are written; the sender is this form and the
        /// args are a Gstr1JsonTotalDifferenceSettingsEventArgs wrapping the settings.
        /// </summary>
        public event EventHandler Gstr1TotalDifferenceSettingsSaved;

        #endregion

        #region    Constructor(s)...
        public Gstr1JsonTotalDifferenceSettingsForm(Gstr1JsonTotalDifferenceSettings gstr1JsonTotalDifferenceSettings)
        {
            InitializeComponent();

            Gstr1JsonTotalDifferenceSettings = gstr1JsonTotalDifferenceSettings;
        }

        #endregion

        #region    Private Controls' Method(s)...
        /// <summary>
        /// With showDetailException false the given message is ignored and a fixed support text is
        /// shown instead, so handlers that pass false leave the detail only in the log. If the
        /// dialog itself fails, the exception is logged and rethrown.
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
                    MessageBox.Show("There is some exception while running the application. Kindly contact the support.",
                        "ERROR",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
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
                // These strings are the stored ThresholdCriteria values;
                // cbThresholdCriteria_SelectedIndexChanged matches "Threshold %" exactly, so
                // renaming an item here changes which format is applied.
                List<string> thresholdCriterias = new List<string>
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

        #region    Event(s)...

        private void Gstr1TotalDifferenceSettings_Load(object sender, EventArgs e)
        {
            try
            {
                // The combo must be filled before SelectedValue is set below, or the stored
                // criterion has no item to match.
                PopulateThresholdCriteriaCombo();

                if (Gstr1JsonTotalDifferenceSettings != null)
                {
                    cbThresholdCriteria.SelectedValue = Gstr1JsonTotalDifferenceSettings.ThresholdCriteria;
                    sfNumericThresholdValue.Value = Gstr1JsonTotalDifferenceSettings.ThresholdValue;
                }
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while loading GSTR1 Total Difference Settings form. Excption: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
            }
        }

        private void btnApplyThreshold_Click(object sender, EventArgs e)
        {
            try
            {
                // Reject Apply until a criterion is chosen, so ToString below has a value to read.
                if (cbThresholdCriteria.SelectedValue == null)
                {
                    ShowErrorMessage("Kindly select the threshould criteria value.", true);
                    return;
                }

                if (Gstr1JsonTotalDifferenceSettings == null)
                {
                    Gstr1JsonTotalDifferenceSettings = new Gstr1JsonTotalDifferenceSettings();
                }

                Gstr1JsonTotalDifferenceSettings.ThresholdCriteria = cbThresholdCriteria.SelectedValue.ToString();
                // If the numeric box is empty, reading Value.Value throws; the catch then shows
                // the generic error and the form stays open.
                Gstr1JsonTotalDifferenceSettings.ThresholdValue = sfNumericThresholdValue.Value.Value;

                if (Gstr1TotalDifferenceSettingsSaved != null)
                {
                    Gstr1TotalDifferenceSettingsSaved(this, new Gstr1JsonTotalDifferenceSettingsEventArgs(Gstr1JsonTotalDifferenceSettings));
                }

                // Close runs after the subscribers have handled the event, so they still see the
                // form open.
                Close();
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while applying threshold form. Excption: " + ExceptionUtility.GetExceptionDetail(ex);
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
                string exceptionMessage = "Exception while closing the form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
            }
        }

        private void cbThresholdCriteria_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The branch also fires when the combo is first bound, so the box's range is set
                // before a stored value is loaded. A null selection makes ToString throw, which
                // the catch logs and reports.
                if ("Threshold %".Equals(cbThresholdCriteria.SelectedValue.ToString()))
                {
                    // Percentage mode: for example, 12.5 is accepted and shown with two decimals,
                    // while 150 exceeds MaxValue.
                    sfNumericThresholdValue.MinValue = 0;
                    sfNumericThresholdValue.MaxValue = 100;
                    sfNumericThresholdValue.NumberFormatInfo = new NumberFormatInfo()
                    {
                        NumberDecimalDigits = 2
                    };
                    sfNumericThresholdValue.FormatMode = FormatMode.Currency;
                }
                else
                {
                    // Any other criterion is an actual amount from 0 to 1000, shown with no
                    // decimals.
                    sfNumericThresholdValue.MinValue = 0;
                    sfNumericThresholdValue.MaxValue = 1000;
                    sfNumericThresholdValue.NumberFormatInfo = new NumberFormatInfo()
                    {
                        NumberDecimalDigits = 0
                    };
                    sfNumericThresholdValue.FormatMode = FormatMode.Numeric;
                }
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while changing threshold criteria selected index changed. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage, false);
            }
        }
        #endregion
    }
}
