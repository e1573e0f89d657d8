/*
 * Collects a From and a To date and passes them as a FilterCriteria through
 * FilterCriteriaDataSetEvent, then closes.
 */
using BusinessEntity.QuickBooks;
using System;
using System.Windows.Forms;

namespace JaldeTix
{
    /// <summary>
    /// Asks for the date range of the QuickBooks documents to fetch.
    /// </summary>
    public partial class QuickBooksFetchCriteriaForm : Form
    {
        public event EventHandler<FilterCriteriaEventArgs> FilterCriteriaDataSetEvent;

        public QuickBooksFetchCriteriaForm()
        {
            InitializeComponent();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Compares dates only; equal dates are allowed.
            if (dtpStartDate.Value.Date > dtpEndDate.Value.Date)
            {
                MessageBox.Show("From Date must not be after To Date.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Both values are cut to midnight, so the end date is the start of its day, not its
            // end.
            FilterCriteriaDataSetEvent?.Invoke(this, new FilterCriteriaEventArgs(new FilterCriteria { StartDateTime = dtpStartDate.Value.Date, EndDateTime = dtpEndDate.Value.Date }));
            Close();
        }
    }
}
