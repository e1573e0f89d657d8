/*
 * Drives the Zoho and QuickBooks sign-in screens the way a user does and checks that what they
 * produce can read the company's accounts. Each screen is handed a configuration object, and the
 * test then reads the tokens, organization id or realm id back from that same object. The test
 * then passes the object to a business-layer class to fetch accounts. The handler calls go through
 * Click, which closes any message box they open and returns the title of the last one.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BusinessEntity;
using BusinessEntity.Zoho;
using JaldeTix;
using JaldeTix.Zoho;
using QuickBooksBusinessLayer;
using Tests.QuickBooks;
using Tests.Zoho;
using Xunit;
using ZohoBusinessLayer;

using static Tests.Screen;
namespace Tests.Migration
{
    /// <summary>
    /// xUnit builds each class fixture once before these tests, so the services the screens sign in
    /// against are up when the tests run.
    /// </summary>
    public class MigrationTests : IClassFixture<ZohoStandInFixture>, IClassFixture<QuickBooksServerFixture>
    {

        /// <summary>Runs a click handler; the title of the last message box it opened (closed so the test goes on).</summary>
        private static string Click(Form form, string handler) => WithDialogsAnswered(() => MigrationScreens.Click(form, handler)).LastOrDefault();

        [Fact]
        public void ZohoConfigurationIsSavedAndUsedAgain()
        {
            var configuration = new ZohoConfiguration();
            // Captured from the close event so the test can check that the form hands back the
            // very object it was given.
            ZohoConfigurationEventArgs closed = null;
            var form = new ZohoMasterConfigurationForm(configuration);
            form.ZohoMasterConfigurationFormClosed += (s, e) => closed = e;
            form.Show();
            Field<TextBox>(form, "txtClientId").Text = "client";
            Field<TextBox>(form, "txtClientSecret").Text = "secret";
            Field<TextBox>(form, "txtCode").Text = "code-1";
            // A token is generated first, so the failed save below is caused by the missing
            // organization id and not by a missing token.
            Click(form, "btnGenerateToken_Click");
            // Saving without an organization id shows a dialog titled ERROR and writes no access
            // token into the configuration.
            Assert.Equal("ERROR", Click(form, "btnSave_Click"));
            Assert.Null(configuration.AccessToken);

            Field<TextBox>(form, "txtOrganizationId").Text = "60000000001";
            Click(form, "btnSave_Click");
            // The successful save raises the close event carrying the same configuration instance.
            Assert.Same(configuration, closed.ZohoConfiguration);
            Assert.False(string.IsNullOrEmpty(configuration.RefreshToken));
            // The saved tokens are used for a real accounts call, which proves the save produced
            // working credentials.
            Assert.Contains(new ZohoLedgerBl().GetChartOfAccounts(configuration), l => l.Name == "Sales");
            // A fresh form built from the saved configuration shows the organization id, so the
            // form fills its fields from the configuration.
            Assert.Equal("60000000001", Field<TextBox>(new ZohoMasterConfigurationForm(configuration), "txtOrganizationId").Text);
        }

        [Fact]
        public void QuickBooksSignInThroughTheStandInGivesTheCompanyAccounts()
        {
            var configuration = new QuickBooksConfiguration { MinorVersion = "65" };
            bool closed = false;
            var form = new QuickBooksWebViewForm(configuration);
            form.QuickBooksWebViewClosedEvent += (s, e) => closed = true;
            form.Show();
            // Show alone completes the web sign-in and closes the form, with no user input.
            Assert.True(closed);
            Assert.Equal("9130350000000001", configuration.RealmId);
            Assert.Contains(new QBLedgerBl(configuration).GetAccountDetails(), l => l.Name == "Cash" && l.Parent == "Bank");
        }
    }
}
