/*
 * Puts the missing ledgers into a string DataTable bound to the grid, each row starting as
 * NotStarted. Create walks every row not yet marked Success: customers and vendors become
 * contacts, and any other row is passed whole to the chart-of-accounts call. A failed row keeps
 * its place, so pressing Create again retries only the rows left over.
 */
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.Zoho;
using JaldeTix.Helper.Interface;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ZohoBusinessLayer;

namespace JaldeTix
{
    /// <summary>
    /// Lists the ledgers a Zoho sheet names but Zoho Books lacks and creates them there: customers
    /// and vendors as contacts, the others as accounts of their Zoho type (the Zoho_Parent column).
    /// </summary>
    public partial class ZohoCreateNewLedgerForm : Form
    {
        private readonly ILog _logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private readonly IUIHelper uiHelper;
        private readonly IEntityMetadata EntityMetadata;
        private readonly IZohoConfiguration ZohoConfiguration;
        private readonly DataTable LedgersTable = new DataTable();
        public event EventHandler NewLedgerCreated;

        public ZohoCreateNewLedgerForm(IUIHelper uiHelper, IEntityMetadata entityMetadata, List<LedgerCreation> missingLedgers, IZohoConfiguration zohoConfiguration)
        {
            InitializeComponent();
            this.uiHelper = uiHelper;
            EntityMetadata = entityMetadata;
            ZohoConfiguration = zohoConfiguration;
            // Columns added by name alone are string columns, so Credit and Debit start as empty
            // text.
            foreach (var column in new[] { "Name", "Zoho_Parent", "GSTIN", "Credit", "Debit", "Status", "StatusComments" }) LedgersTable.Columns.Add(column);
            foreach (var ledger in missingLedgers) LedgersTable.Rows.Add(ledger.Name, ledger.Parent, ledger.PartyGSTIN, "", "", "NotStarted", "");
            ledgersGrid.DataSource = LedgersTable;
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            // Rows already at Success are skipped, so a second press does not create them twice.
            foreach (DataRow row in LedgersTable.Rows.Cast<DataRow>().Where(r => !"Success".Equals(r["Status"])))
            {
                try
                {
                    var parent = row["Zoho_Parent"].ToString();
                    // The match is exact and case-sensitive, so "Customer" goes to the accounts
                    // branch.
                    if (parent == "customer" || parent == "vendor")
                    {
                        var reply = new ZohoContactBl().AddZohoContacts(ZohoConfiguration, new CreateNewContactRequestObject { contact_name = row["Name"].ToString(), gst_no = row["GSTIN"].ToString() });
                        // Only a reply with code 0 counts as success; a null reply marks the row
                        // Failed with no comment.
                        row["Status"] = reply != null && reply.code == 0 ? "Success" : "Failed";
                        row["StatusComments"] = reply?.message;
                    }
                    else
                    {
                        new ZohoLedgerBl().AddChartOfAccounts(ZohoConfiguration, row, DateTime.Today);
                    }
                }
                catch (Exception ex)
                {
                    // A failure is written to this row only, and the loop goes on to the next
                    // ledger.
                    _logger.Error("Exception while creating the zoho ledger. Exception: " + global::Utility.ExceptionUtility.GetExceptionDetail(ex));
                    row["Status"] = "Failed";
                    row["StatusComments"] = ex.Message;
                }
            }
            // Raised after every pass, whether or not any row failed.
            NewLedgerCreated?.Invoke(this, EventArgs.Empty);
            // The form stays open while any row is not Success; with no rows at all it closes at
            // once.
            if (LedgersTable.Rows.Cast<DataRow>().All(r => "Success".Equals(r["Status"]))) Close();
        }
    }
}
