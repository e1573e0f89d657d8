/*
 * Shows the stored Tally ODBC port in a whole-number box when the form opens, and on Save writes
 * the full settings list back with the port replaced. Load and save each catch any failure, log
 * its details and show a general error message, leaving the form open.
 */
using BusinessEntity;
using LocalDbBusinessLayer;
using log4net;
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Utility;

namespace JaldeTix.AppSettings
{
    /// <summary>
    /// Keeps the application settings; the Tally ODBC port saved here is the one the main window
    /// starts with.
    /// </summary>
    public partial class AppSettingsForm : Form
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public AppSettingsForm()
        {
            InitializeComponent();
        }

        private void AppSettingsForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Zero decimal digits and no group separator, so a port such as 9000 shows as
                // 9000, not 9,000.00.
                this.textBoxTallyOdbcPortNumber.NumberFormatInfo = new System.Globalization.NumberFormatInfo { NumberDecimalDigits = 0, NumberGroupSeparator = string.Empty };
                // When no port setting is stored, the null-conditional passes null to the box
                // instead of throwing.
                this.textBoxTallyOdbcPortNumber.Text = new AppSettingsBl().GetAppSettings(StringConstant.OdbcUnderScorePort)?.AppSettingsValue;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while loading app settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The store only adds rows, so every setting is written again with the port replaced.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                var appSettingsBl = new AppSettingsBl();
                // Keeps every other setting and drops all old port rows, so the port ends up
                // stored once however many copies there were.
                var appSettings = appSettingsBl.GetAppSettings().Where(s => s.AppSettingsName != StringConstant.OdbcUnderScorePort).ToList();
                // An empty box has a null Value and is saved as an empty string; 9000 is saved as
                // "9000".
                appSettings.Add(new PririRaAppSettings(StringConstant.OdbcUnderScorePort, this.textBoxTallyOdbcPortNumber.Value?.ToString() ?? string.Empty));
                // Deleting first matters: adding alone would leave the old rows beside the new
                // ones.
                appSettingsBl.DeleteAllAppSettings();
                // The current Windows user name is passed along with the rows.
                appSettingsBl.AddAppSettings(appSettings, Environment.UserName);
                MessageBox.Show(StringConstant.PririRaAppSettingsSavedSuccessfully, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while saving app settings. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
