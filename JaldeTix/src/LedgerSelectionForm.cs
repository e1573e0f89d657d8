/*
 * Lets the user pick one ledger by name and passes the choice to subscribers. The constructor
 * takes the ledger map from the metadata. On Load the combo box is filled from the map's "ALL"
 * entry, which is fetched through the business layer only when that key is absent. Submit raises
 * LedgerSelected with the chosen name and closes the form. Failures are logged and shown as a
 * generic error dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessLayer;
using log4net;
using Utility;

namespace JaldeTix
{
    public partial class LedgerSelectionForm : Form
    {
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private IEntityMetadata EntityMetadata;
        public event EventHandler LedgerSelected;
        /// <summary>
        /// The constructor replaces this initial empty dictionary with the map returned by
        /// EntityMetadata.Ledgers.
        /// </summary>
        Dictionary<string, List<Ledger>> ledgersMap = new Dictionary<string, List<Ledger>>();

        public LedgerSelectionForm(IEntityMetadata entityMetadata)
        {
            EntityMetadata = entityMetadata;
            // The map is assigned before InitializeComponent, so it is in place by the time the
            // Load handler reads it.
            ledgersMap = EntityMetadata.Ledgers;
            InitializeComponent();
        }

        /// <summary>
        /// When showDetailException is false, the passed message is ignored and a fixed text is
        /// shown. The exception handlers pass false, so exception details reach only the log.
        /// </summary>
        private void ShowErrorMessage(string message, bool showDetailException = false)
        {
            try
            {
                if (showDetailException)
                {
                    MessageBox.Show($"{message}", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("There is some exception while running the application. Kindly contact the support.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            catch (Exception exp)
            {
                _logger.Error($"Exception while showing error message dialog. Exception: {ExceptionUtility.GetExceptionDetail(exp)}");
                throw;
            }
        }

        private void ShowSuccessMessage(string message)
        {
            MessageBox.Show($"{message}", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// The "ALL" key acts as a cache: once a list is stored there, later calls read it instead
        /// of calling GetAllLedgers again.
        /// </summary>
        private void PopulateAllPartyNames()
        {
            try 
            {
                ILedgerBL ledgerBL = new LedgerBL();
                List<Ledger> allLedgers = new List<Ledger>();

                if (!ledgersMap.ContainsKey("ALL"))
                {
                    allLedgers  = ledgerBL.GetAllLedgers();
                    ledgersMap["ALL"] = allLedgers;
                }

                allLedgers = ledgersMap["ALL"];
                
                // A null stored list gives an empty combo box instead of an exception from
                // OrderBy.
                if (allLedgers == null) allLedgers = new List<Ledger>();
                allLedgers = allLedgers.OrderBy(l => l.Name).ToList();
                // The list is sorted by Name and then projected to plain strings, so ledgers Rent
                // and Bank appear as Bank, Rent. Because the items are strings, SelectedValue is
                // the name itself.
                cbLedgerNames.DataSource = allLedgers.Select(l => l.Name).ToList();
            }
            catch (Exception exp)
            {
                _logger.Error($"Exception while populating party names. Exception: {ExceptionUtility.GetExceptionDetail(exp)}");
                throw;
            }
        }

        public void LedgerSelectionForm_Load(object sender, EventArgs e)
        {
            try
            {
                PopulateAllPartyNames();
                cbLedgerNames.Focus();
            }
            catch (Exception exp)
            {
                string message = $"Exception while loading the ledger selection form. Exception: {ExceptionUtility.GetExceptionDetail(exp)}";
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception exp)
            {
                string message = $"Exception while closing the ledger narration map form. Exception: {ExceptionUtility.GetExceptionDetail(exp)}";
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                if (cbLedgerNames.SelectedValue == null)
                {
                    // Without a selection, this shows the message text itself and leaves the form
                    // open.
                    ShowErrorMessage("Kindly select valid Ledger Name.", true);
                    return;
                }
                // Subscribers receive the name before Close runs. With no subscribers, the form
                // still closes.
                LedgerSelected?.Invoke(this, new LedgerEventArgs(cbLedgerNames.SelectedValue.ToString()));
                this.Close();
            }
            catch (Exception exp)
            {
                string message = $"Exception while setting ledegr name for blank ledger name. Exception: {ExceptionUtility.GetExceptionDetail(exp)}";
                _logger.Error(message);
                ShowErrorMessage(message, false);
            }
        }
    }
}
