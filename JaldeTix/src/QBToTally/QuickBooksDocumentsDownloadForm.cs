/*
 * Downloads attachment files into a folder the user picks, keeping only those dated within the
 * chosen range. The Download handler checks the folder and dates, fetches the attachment list from
 * QBAttachmentBl and filters it in memory. It then builds a year/month/type/id subfolder for each
 * attachment, rejects any target path that resolves outside its base folder, and saves the file
 * with WebClient. The progress bar's caption comes from ActionName, TotalRecordsCount and
 * IsFullMessage, which ShowProgressBar and ResetProgressBar set and the ValueChanged handler
 * reads. Failures are written to the log, and the user sees a generic error dialog.
 */
using System;
using System.Windows.Forms;
using log4net;
using System.Reflection;
using Utility;
using System.IO;
using System.Linq;
using System.Net;

namespace JaldeTix.QBToTally
{
    public partial class QuickBooksDocumentsDownloadForm : Form
    {
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The constructor replaces this default instance with its argument, and each download
        /// hands that configuration to the business layer.
        /// </summary>
        BusinessEntity.Interface.IQuickBooksConfiguration QuickBooksConfiguration = new BusinessEntity.QuickBooksConfiguration();
        public QuickBooksDocumentsDownloadForm(BusinessEntity.Interface.IQuickBooksConfiguration quickBooksConfiguration)
        {
            QuickBooksConfiguration = quickBooksConfiguration;
            InitializeComponent();
        }

        /// <summary>
        /// The passed message is shown only when showDetailException is true; otherwise a fixed
        /// generic text appears, so exception details given by catch blocks reach only the log. If
        /// the dialog itself throws, the error is logged and rethrown to the caller.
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

        private void btnQuickBooksDownloadFolderBrowser_Click(object sender, EventArgs e)
        {
            try
            {
                // Cancelling the dialog returns null, which empties the text box, so a later
                // Download click fails the blank-folder check.
                string selectedFolderPath = OpenFolderBrowser();
                txtQuickBooksDownloadFolder.Text = selectedFolderPath;
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while browsing the download document folder. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// Returns the chosen path only when the dialog ends with OK, and null otherwise; the
        /// dialog may create a new folder.
        /// </summary>
        private string OpenFolderBrowser()
        {
            try
            {
                string selectedPath = null;
                FolderBrowserDialog fbdlg = new FolderBrowserDialog();
                fbdlg.ShowNewFolderButton = true;
                if (fbdlg.ShowDialog() == DialogResult.OK)
                {
                    selectedPath = fbdlg.SelectedPath;
                }
                return selectedPath;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while opening folder browser dialogue. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
                throw;
            }
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            try
            {
                // Validation stops at the first failed check and shows its message in full,
                // because showDetailException is true.
                if (string.IsNullOrWhiteSpace(txtQuickBooksDownloadFolder.Text))
                {
                    ShowErrorMessage("Kindly select valid valid quickbooks download folder.", true);
                    return;
                }

                // The lower bound is cut to midnight but the upper bound keeps its time of day.
                // The check below compares the raw picker values, so a From time of 10:00 and a To
                // time of 09:00 on the same day is rejected even though the dates match.
                var fromDate = dtpFromDate.Value.Date;
                var toDate = dtpToDate.Value;
                if (dtpFromDate.Value > dtpToDate.Value)
                {
                    ShowErrorMessage("Kindly make sure FromDate should be less than or equal to ToDate", true);
                    return;
                }

                _logger.Info("Start getting the attachments.");
                // A new business-layer instance is created for each click from the stored
                // configuration, and the null argument is passed on unchanged.
                var result = ((QuickBooksBusinessLayer.Interface.IQBAttachmentBl)new QuickBooksBusinessLayer.QBAttachmentBl(QuickBooksConfiguration)).GetAttachments(null);

                // Filtering happens here on the returned list. Both bounds are inclusive. The lower
                // bound starts at midnight of the From Date, the upper keeps the To Date's time of day.
                result = result.Where(a => a.AttachmentDate >= fromDate && a.AttachmentDate <= toDate).ToList();
                // The bar's maximum is the filtered count. Each pass of the loop below, whether it
                // downloads or skips, adds exactly one, so the bar reaches that maximum when the
                // loop finishes.
                ShowProgressBar("Download", result.Count);
                _logger.Info("Start downloading the attachment entities.");
                _logger.Info($"Total Attachments: {result?.Count}");

                int count = 0;
                foreach (var attachment in result)
                {
                    #region Make Sub directories for each attachment type
                    // Target layout is <download folder>\<year>\<full month name>\<Type>\<Id>. The
                    // month name comes from the "MMMM" format in the current culture.
                    var attachmentYear = attachment.AttachmentDate.Year.ToString();
                    var attachmentMonth = attachment.AttachmentDate.ToString("MMMM");

                    var attachmentTypeFolder = Path.Combine(attachmentYear, attachmentMonth, attachment.Type, attachment.Id);
                    if (string.IsNullOrWhiteSpace(attachmentTypeFolder))
                    {
                        attachmentTypeFolder = "Miscellaneous";
                    }
                    attachmentTypeFolder = Path.Combine(txtQuickBooksDownloadFolder.Text, attachmentTypeFolder);
                    // Path.Combine drops earlier segments when a later one is rooted, and ".."
                    // segments can climb upward. Either one in Type or Id could place the folder
                    // outside the chosen download folder, so such attachments are logged and
                    // skipped.
                    if (!IsPathInsideFolder(txtQuickBooksDownloadFolder.Text, attachmentTypeFolder))
                    {
                        _logger.Warn($"Skipping attachment {attachment.Id}: folder '{attachmentTypeFolder}' lies outside the download folder.");
                        IncrementProgressBarValue(1);
                        continue;
                    }
                    if (!Directory.Exists(attachmentTypeFolder))
                    {
                        Directory.CreateDirectory(attachmentTypeFolder);
                    }
                    #endregion

                    using (var myWebClient = new WebClient())
                    {
                        var filePath = Path.Combine(attachmentTypeFolder, attachment.FileName);
                        // The same check is applied to FileName, relative to the attachment's own
                        // folder.
                        if (!IsPathInsideFolder(attachmentTypeFolder, filePath))
                        {
                            _logger.Warn($"Skipping attachment {attachment.Id}: file '{filePath}' lies outside the download folder.");
                            IncrementProgressBarValue(1);
                            continue;
                        }
                        // An existing file is kept, and the new one gets a timestamp before its
                        // extension: report.pdf becomes report_<ddMMyyyy>_<HHmmss>.pdf.
                        if (File.Exists(filePath))
                        {
                            var directory = Path.GetDirectoryName(filePath);
                            var extension = Path.GetExtension(filePath);
                            filePath = Path.Combine(directory, Path.GetFileNameWithoutExtension(filePath) + "_" + DateTime.Now.ToString("ddMMyyyy_HHmmss") + extension);
                        }

                        // The download runs synchronously on the UI thread. An exception jumps to
                        // the outer catch, which ends the remaining downloads and leaves the
                        // progress bar where it stopped. The counter counts completed downloads
                        // only.
                        myWebClient.DownloadFile(attachment?.TempDownloadUrl, filePath);
                        _logger.Info($"Download Count: {++count}");
                    }
                    IncrementProgressBarValue(1);
                }

                _logger.Info("Successfully downloaded attachments.");
                // Switches the bar back to its idle caption before the success dialog appears.
                ResetProgressBar();
                ShowSuccessMessage("Documents are downloaded successfully.");
            }
            catch (Exception ex)
            {
                var message = "Exception while downoading the file. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(message);
                ShowErrorMessage(message);
            }
        }

        /// <summary>
        /// Both paths pass through GetFullPath, which resolves ".." segments. The base gets exactly
        /// one trailing separator, so C:\Docs does not match C:\Docs2\x. A path equal to the base
        /// itself returns false. The comparison ignores case.
        /// </summary>
        private static bool IsPathInsideFolder(string baseFolder, string path)
        {
            var fullBase = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while closing the form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show(message, "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Puts the bar in its idle state with value 0 and the caption "No Action In Progress." in
        /// place of the designer's starting value of 100.
        /// </summary>
        private void QuickBooksDocumentsDownloadForm_Load(object sender, EventArgs e)
        {
            try
            {
                this.ResetProgressBar();
            }
            catch (Exception ex)
            {
                string errorMessage = "Exception while loading the quickbooks document download form. Exception: " + ExceptionUtility.GetExceptionDetail(ex);
                _logger.Error(errorMessage);
                ShowErrorMessage(errorMessage);
            }
        }

        /// <summary>
        /// These three values drive the progress caption. ShowProgressBar and ResetProgressBar
        /// write them, and progressBar_ValueChanged reads them.
        /// </summary>
        public string ActionName { get; set; }
        public int TotalRecordsCount { get; set; }
        public bool IsFullMessage { get; set; }
        /// <summary>
        /// In full-message mode the caption is ActionName alone. Otherwise it reads, for example,
        /// "Download: 3 out of 10 records are processed.", with " Refreshing.." added once Value
        /// reaches TotalRecordsCount. Errors are logged by message only and are not rethrown.
        /// </summary>
        private void progressBar_ValueChanged(object sender, Syncfusion.Windows.Forms.Tools.ProgressBarValueChangedEventArgs e)
        {
            try
            {
                if (IsFullMessage)
                {
                    e.Text = ActionName;
                }
                else if (progressBar.Value < TotalRecordsCount)
                {
                    e.Text = string.Format("{0}: {1} out of {2} records are processed.", ActionName, progressBar.Value.ToString(), TotalRecordsCount);
                }
                else
                {
                    e.Text = string.Format("{0}: {1} out of {2} records are processed. Refreshing..", ActionName, progressBar.Value.ToString(), TotalRecordsCount);
                }
                e.Handled = true;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while handling progress bar value changed event. Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// The fields and Maximum are set before Value, because a change to Value can raise
        /// ValueChanged, which reads them. With zero records, the caption becomes "Download: 0 out
        /// of 0 records are processed. Refreshing..".
        /// </summary>
        private void ShowProgressBar(string actionName, int totalRecordsCount, bool isFullMessage = false)
        {
            try
            {
                this.ActionName = actionName;
                this.TotalRecordsCount = totalRecordsCount;
                this.IsFullMessage = isFullMessage;
                progressBar.Maximum = totalRecordsCount;
                progressBar.Value = 0;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }
        private void ResetProgressBar()
        {
            try
            {
                // IsFullMessage is set first, so any caption the reset triggers shows the idle
                // text alone.
                this.IsFullMessage = true;
                this.ResetProgressBarValue("No Action In Progress.");
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while showing progress bar. Exception: " + ExceptionUtility.GetExceptionDetail(ex));
            }
        }

        /// <summary>
        /// Failures are logged and swallowed, so a progress update cannot abort the download loop.
        /// </summary>
        private void IncrementProgressBarValue(int value)
        {
            try
            {
                progressBar.Value += value;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while incrementing the progress bar value. Exception: " + ex.Message);
            }
        }

        private void ResetProgressBarValue(string actionName)
        {
            try
            {
                // A blank name keeps the current ActionName and only resets the value.
                if (!string.IsNullOrWhiteSpace(actionName))
                {
                    this.ActionName = actionName;
                }
                progressBar.Value = 0;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while resetting the progress bar value. Exception: " + ex.Message);
            }
        }
    }
}
