/*
 * Opens the main window under a licence that grants two access codes and presses its buttons. For
 * each button it checks the messages that Dismissing collects and the screen left open. The Tally
 * screens sit on the first tab; QuickBooks To Zoho and the Zoho import sit on the migration tab.
 * The Zoho import is pressed once before configuration and once after, so the configuration steps
 * must run between those two clicks. Every open form is disposed at the end, pass or fail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BusinessEntity;
using JaldeTix;
using Xunit;

using static Tests.Screen;

namespace Tests.Start
{
    public partial class StartScreensTests : IClassFixture<Tests.Zoho.ZohoStandInFixture>
    {
        /// <summary>
        /// The main window as the start opens it: companies from the Tally stand-in, then the
        /// checks every screen button runs before it opens its screen.
        /// </summary>
        [Fact]
        public void MainWindow_ListsTallyCompaniesAndChecksEachButton()
        {
            // Only JOURNAL_TO_TALLY and QB_TO_ZOHO are granted, so the sales button below is
            // refused while journal and QuickBooks To Zoho open; the licence runs thirty days past
            // today.
            var form = new UploaderForm(new UserAuthorizationResult { LicenceValidTill = DateTime.Today.AddDays(30), AccessList = new List<string> { "JOURNAL_TO_TALLY", "QB_TO_ZOHO" } });
            try
            {
                Assert.Empty(Dismissing(() => form.Show()));
                Assert.Equal("Sample Traders Pvt Ltd", Find<Syncfusion.Windows.Forms.Tools.MultiColumnComboBox>(form, "multiColumnCompanyNameComboBox").SelectedValue);
                Assert.Equal(new[] { "You do not have an access. Kindly contact support to get an access." }, Dismissing(() => Find<Button>(form, "btnSales").PerformClick()));
                Assert.Empty(Dismissing(() => Find<Button>(form, "btnJournal").PerformClick()));
                Assert.Single(Application.OpenForms.OfType<JournalSelectionForm>());
                // 8000 lies below the 9000 to 9999 range the message names, so the same journal
                // click now stops at the port check instead of opening its screen.
                Find<TextBox>(form, "textBoxTallyOdbcPortNumber").Text = "8000";
                Assert.Equal(new[] { "Tally port number is invalid. Port number is any value between 9000 to 9999" }, Dismissing(() => Find<Button>(form, "btnJournal").PerformClick()));

                // The migration tab, the port typed right again: QuickBooks To Zoho opens its screen; the Zoho bulk ledger import opens once Zoho is configured.
                Find<TextBox>(form, "textBoxTallyOdbcPortNumber").Text = "9000";
                Find<TabControl>(form, "tcMainScreen").SelectedTab = Find<TabPage>(form, "tpMigration");
                Assert.Empty(Dismissing(() => Find<Button>(form, "btnQbToZoho").PerformClick()));
                Assert.Single(Application.OpenForms.OfType<JaldeTix.QBToZoho.QuickBooksZohoMigrationForm>());
                Assert.Equal(new[] { "Kindly provide valid Zoho configuration." }, Dismissing(() => Find<Button>(form, "btnZohoCreateBulkLedgers").PerformClick()));
                Find<Button>(form, "btnZohoConfiguration").PerformClick();
                var zoho = Application.OpenForms.OfType<JaldeTix.Zoho.ZohoMasterConfigurationForm>().Single();
                foreach (var (box, text) in new[] { ("txtClientId", "client"), ("txtClientSecret", "secret"), ("txtCode", "code-1"), ("txtOrganizationId", "60000000001") }) Field<TextBox>(zoho, box).Text = text;
                // The token and save handlers are called directly; their messages are dismissed
                // unchecked, and the later import click is what shows the configuration took.
                Dismissing(() => { Call(zoho, "btnGenerateToken_Click", null, EventArgs.Empty); Call(zoho, "btnSave_Click", null, EventArgs.Empty); });
                Assert.Empty(Dismissing(() => Find<Button>(form, "btnZohoCreateBulkLedgers").PerformClick()));
                Assert.Single(Application.OpenForms.OfType<JaldeTix.Zoho.ZohoMasterDataImportForm>());
            }
            finally
            {
                // The open forms are copied to a list first, because disposing a form removes it
                // from Application.OpenForms while that collection is being walked; this leaves no
                // screen open for the next test.
                foreach (var open in Application.OpenForms.Cast<Form>().ToList()) open.Dispose();
            }
        }
    }
}
