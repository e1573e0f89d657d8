/*
 * Shows a borderless, always-on-top window with one Syncfusion progress bar that reports how many
 * of a known number of records an action has processed. The caller passes an action name and
 * total. On Load the bar is zeroed and its maximum set to that total. Callers then move it with
 * SetValue, IncrementValue or ResetValue. Each value change raises progressBar_ValueChanged, which
 * rewrites the bar's text. Exceptions in the value methods and that handler are logged, not
 * rethrown.
 */
#region References

using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using log4net;

using Syncfusion.Windows.Forms.Tools;

#endregion

namespace JaldeTix
{
    public class ProgressBarForm : Form
    {
        private IContainer components;
        private ProgressBarAdv progressBar;

        public string ActionName { get; set; }

        public int TotalRecordsCount { get; set; }

        public bool IsFullMessage { get; set; }

        /// <summary>
        /// Chains to the parameterless constructor so the controls exist first; the stored total
        /// reaches the bar only when the form loads.
        /// </summary>
        public ProgressBarForm(string actionName, int totalRecordsCount, bool fullMessage = false) : this()
        {
            ActionName = actionName;
            TotalRecordsCount = totalRecordsCount;
            IsFullMessage = fullMessage;
        }

        #region Global Variables

        /// <summary>
        ///     Log4Net Logger object
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        public ProgressBarForm()
        {
            InitializeComponent();
        }

        #region Event Handlers

        private void ProgressBarForm_Load(object sender, EventArgs e)
        {
            progressBar.Value = 0;
            // With 250 records the bar is full at a value of 250.
            progressBar.Maximum = TotalRecordsCount;
        }

        /// <summary>
        ///     Sets the value of the Progressbar
        /// </summary>
        /// <param name="value"></param>
        public void SetValue(int value)
        {
            try
            {
                progressBar.Value = value;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while setting the progress bar value. Exception: " + ex.Message);
            }
        }

        /// <summary>
        ///     Increments the value of the Progressbar
        /// </summary>
        /// <param name="value"></param>
        public void IncrementValue(int value)
        {
            try
            {
                // Adds to the current value, so SetValue(4) then IncrementValue(1) shows 5; any
                // exception from the control is logged and swallowed.
                progressBar.Value += value;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while incrementing the progress bar value. Exception: " + ex.Message);
            }
        }

        /// <summary>
        ///     Resets the value of the Progressbar
        /// </summary>
        /// <param name="actionName"></param>
        public void ResetValue(string actionName)
        {
            try
            {
                // A null or blank name keeps the previous ActionName, so the bar restarts at zero
                // under the same label.
                if (!string.IsNullOrWhiteSpace(actionName))
                    ActionName = actionName;
                progressBar.Value = 0;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while resetting the progress bar value. Exception: " + ex.Message);
            }
        }

        /// <summary>
        ///     Gets value from the Progressbar
        /// </summary>
        public int GetValue()
        {
            try
            {
                return progressBar.Value;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while getting the progress bar value. Exception: " + ex.Message);
                // Returning 0 on failure looks the same as a bar at its start.
                return 0;
            }
        }

        #endregion

        private void progressBar_ValueChanged(object sender, ProgressBarValueChangedEventArgs e)
        {
            try
            {
                // Full-message mode shows only ActionName. Otherwise, with 250 records, a value of
                // 100 reads "…: 100 out of 250 records are processed." From 250 on, "Refreshing
                // Status.." is appended.
                if (IsFullMessage)
                    e.Text = ActionName;
                else if (progressBar.Value < TotalRecordsCount)
                    e.Text = string.Format("{0}: {1} out of {2} records are processed.", ActionName, progressBar.Value, TotalRecordsCount);
                else
                    e.Text = string.Format("{0}: {1} out of {2} records are processed. Refreshing Status..", ActionName, progressBar.Value, TotalRecordsCount);
                e.Handled = true;
            }
            catch (Exception ex)
            {
                _logger.Error("Exception while handling progress bar value changed event. Exception: " + ex.Message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the ValueChanged and Load handlers, so the text and maximum logic depend on this
        /// running from the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            progressBar = new ProgressBarAdv();
            ((ISupportInitialize)progressBar).BeginInit();
            SuspendLayout();
            // 
            // progressBar
            // 
            progressBar.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            progressBar.BackgroundFallbackStyle = ProgressBarBackgroundStyles.VerticalGradient;
            progressBar.BackgroundStyle = ProgressBarBackgroundStyles.Office2016;
            progressBar.BackMultipleColors = new[] { Color.Red };
            progressBar.BackSegments = false;
            progressBar.BackTubeStartColor = Color.White;
            progressBar.BorderColor = Color.LightGray;
            progressBar.BorderStyle = BorderStyle.FixedSingle;
            progressBar.CustomText = "Loading";
            progressBar.CustomWaitingRender = false;
            progressBar.ForeColor = Color.FromArgb(0, 115, 204);
            progressBar.ForegroundImage = null;
            progressBar.ForeSegments = false;
            progressBar.Location = new Point(0, -2);
            progressBar.MultipleColors = new[] { Color.Empty };
            progressBar.Name = "progressBar";
            progressBar.ProgressStyle = ProgressBarStyles.Office2016;
            progressBar.SegmentWidth = 12;
            progressBar.Size = new Size(802, 35);
            progressBar.TabIndex = 1;
            progressBar.Text = "progressBarAdv1";
            progressBar.TextShadow = false;
            progressBar.TextStyle = ProgressBarTextStyles.Custom;
            progressBar.ThemeName = "Office2016White";
            progressBar.Value = 100;
            progressBar.WaitingGradientWidth = 400;
            progressBar.ValueChanged += progressBar_ValueChanged;
            // 
            // ProgressBarForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(800, 33);
            Controls.Add(progressBar);
            FormBorderStyle = FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ProgressBarForm";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            Load += ProgressBarForm_Load;
            ((ISupportInitialize)progressBar).EndInit();
            ResumeLayout(false);
        }
    }
}
