/*
 * Builds the progress bar's caption each time its value changes, from the ActionName,
 * IsFullMessage and TotalRecordsCount that the form sets.
 */
using Syncfusion.Windows.Forms.Tools;
using System;
using System.Windows.Forms;

namespace JaldeTix
{
    public partial class JournalWithInventoryByRowForm : Form
    {
        private void progressBar_ValueChanged(object sender, ProgressBarValueChangedEventArgs e)
        {
            try
            {
                // With IsFullMessage set, only the action name is shown. Otherwise a count is
                // shown, and once the value reaches TotalRecordsCount (for example 50 of 50) it
                // also says it is refreshing.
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
                // Errors are logged and not rethrown.
                _logger.Error("Exception while handling progress bar value changed event. Exception: " + ex.Message);
            }
        }
    }
}
