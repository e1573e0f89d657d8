/*
 * Lets the user pick between two journal entry layouts, by row or by column. The constructor
 * stores the injected services and tags the shared entity metadata with the JOURNAL transaction
 * type. Each button handler passes the same three references to the chosen form, shows that form
 * and then closes this selector. Failures are logged in full while the user sees a generic
 * message.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using JaldeTix.Helper.Interface;
using System;
using System.Reflection;
using System.Windows.Forms;
using Utility.Interface;
using ExceptionUtility = global::Utility.ExceptionUtility;

namespace JaldeTix
{
    public partial class JournalSelectionForm : Form
    {
        /// <summary>
        /// Logger named after the declaring type, found by reflection on the current method rather
        /// than a hard-coded type.
        /// </summary>
        readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        IEntityMetadata EntityMetadata;
        IFileUtility FileUtility;
        IUIHelper UiHelper;
        public JournalSelectionForm(IFileUtility fileUtility, IUIHelper uiHelper, IEntityMetadata entityMetadata)
        {
            InitializeComponent();
            FileUtility = fileUtility;
            UiHelper = uiHelper;
            EntityMetadata = entityMetadata;
            // Set here so that whichever journal form is opened next receives metadata already
            // marked as a journal transaction.
            EntityMetadata.TransactionType = "JOURNAL";
        }

        /// <summary>
        /// Shows the message text only when showDetailException is true; otherwise it shows a fixed
        /// support notice.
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
                string exceptionMessage = "Exception while showing error message dialog. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                // Rethrows the original exception, so a failure while showing the dialog escapes
                // the click handler's catch block that called this method.
                throw;
            }
        }

        /// <summary>
        /// Method to call the Journal Form by column
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnJournalByColumn_Click(object sender, EventArgs e)
        {
            try
            {
                var jf = new JournalByColumnForm(FileUtility, UiHelper, EntityMetadata);
                jf.Show();
                // The new form is shown before this selector closes.
                this.Close();
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while opening the Journal form by column. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                // The optional flag is left false, so the detailed text goes only to the log and
                // the user sees the generic notice.
                ShowErrorMessage(exceptionMessage);
            }
        }

        /// <summary>
        /// Method to call the Journal Form by row
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnJournalByRow_Click(object sender, EventArgs e)
        {
            try
            {
                var jf = new JournalByRowForm(FileUtility, UiHelper, EntityMetadata);
                jf.Show();
                this.Close();
            }
            catch (Exception ex)
            {
                string exceptionMessage = "Exception while opening the Journal form by row. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(exceptionMessage);
                ShowErrorMessage(exceptionMessage);
            }
        }
    }
}
