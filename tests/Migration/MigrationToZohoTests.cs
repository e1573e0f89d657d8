using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BusinessEntity;
using BusinessEntity.Zoho;
using JaldeTix;
using JaldeTix.Helper;
using JaldeTix.QBToZoho;
using Syncfusion.Windows.Forms.Spreadsheet;
using Tests.QuickBooks;
using Tests.Zoho;
using Utility;
using Xunit;
using ZohoBusinessLayer;

using static Tests.Screen;
namespace Tests.Migration
{
    /// <summary>
    /// Runs the QuickBooks to Zoho Books migrations as the main window opens them: the company comes from the
    /// QuickBooks stand-in, what is uploaded lands in the Zoho Books stand-in.
    /// </summary>
    [Collection("LocalDb")]
    public class MigrationToZohoTests : MigrationScreens, IClassFixture<ZohoStandInFixture>, IClassFixture<QuickBooksServerFixture>
    {
        private readonly ZohoConfiguration _zoho = new ZohoConfiguration { OrganizationId = "60000000001", ClientId = "client", ClientSecret = "secret", RefreshToken = "refresh" };

        /// <summary>The QuickBooks to Zoho screen, the QuickBooks company and its token entered by hand.</summary>
        private QuickBooksZohoMigrationForm QuickBooksToZoho()
        {
            _zoho.AccessToken = new ZohoAuthBl().GetAccessTokenFromRefreshToken(_zoho).access_token;
            var metadata = Metadata();
            var fileUtility = new FileUtility();
            var access = new UserAuthorizationResult { AccessList = new List<string> { "QB_TO_ZOHO" } };
            var form = new QuickBooksZohoMigrationForm(fileUtility, new UIHelper(fileUtility, metadata), metadata, _zoho, new QuickBooksConfiguration(), access);
            WithDialogsAnswered(() =>
            {
                form.Show();
                Click(form, "btnQuickBooksConfiguration_Click");
                var configuration = Application.OpenForms.OfType<QuickBooksConfigurationForm>().Single();
                Field<TextBox>(configuration, "txtRealmId").Text = "9130350000000001";
                Field<TextBox>(configuration, "txtAccessToken").Text = "sample-access-token";
                Click(configuration, "btnSave_Click");
            });
            return form;
        }

        [Fact]
        public void QuickBooksMastersAsAtTheChosenDateAreUploadedToZoho()
        {
            var hub = QuickBooksToZoho();
            WithDialogsAnswered(() =>
            {
                Click(hub, "btnQuickBooksToZohoLedgersMigrations_Click");
                var dateForm = Application.OpenForms.OfType<QuickBooksOpeningBalanceDateSelectorForm>().Single();
                Field<DateTimePicker>(dateForm, "dtpOpeningBalanceDate").Value = new DateTime(2023, 12, 31);
                Click(dateForm, "btnOk_Click");
            });
            var import = Application.OpenForms.OfType<QuickBooksZohoMasterDataImportForm>().Single();
            var sheet = Field<Spreadsheet>(import, "masterDataSpreadSheet");
            var names = Rows(sheet).Select(r => r["Name"]).ToList();
            Assert.Contains("Asha Traders", names);

            // New names (the stand-in keeps what earlier runs created); the account type without a Zoho parent is flagged and then chosen.
            int name = Field<int>(import, "nameColumnIndex"), parent = Field<int>(import, "zohoParentNameColumnIndex");
            for (int r = 0; r < names.Count; r++) sheet.ActiveSheet.Range[3 + r, name].Value = names[r] + " " + Tag;
            Assert.Equal(new[] { "ERROR" }, WithDialogsAnswered(() => Click(import, "btnVerify_Click")));
            var receivable = sheet.ActiveSheet.Range[3 + names.IndexOf("Accounts Receivable"), parent];
            Assert.Equal("Kindly select valid parent name.", receivable.Comment.Text);
            receivable.Value = "accounts_receivable";
            WithDialogsAnswered(() => Click(import, "btnUpload_Click"));
            var accounts = new ZohoLedgerBl().GetChartOfAccounts(_zoho).Select(l => l.Name).ToList();
            Assert.Contains("Sales " + Tag, accounts);
        }

        [Fact]
        public void QuickBooksJournalsOfTheRangeReachZohoOnceTheirAccountsAreMapped()
        {
            var hub = QuickBooksToZoho();
            WithDialogsAnswered(() =>
            {
                Click(hub, "btnJournalDataMigration_Click");
                var criteria = Application.OpenForms.OfType<QuickBooksFetchCriteriaForm>().Single();
                Field<DateTimePicker>(criteria, "dtpStartDate").Value = Field<DateTimePicker>(criteria, "dtpEndDate").Value = new DateTime(2023, 4, 15);
                Click(criteria, "btnOk_Click");
            });
            var journal = Application.OpenForms.OfType<ZohoJournalByRowForm>().Single();
            var sheet = Field<Spreadsheet>(journal, "journalSpreadSheet").ActiveSheet;
            int ledger = Field<int>(journal, "ledgerNameColumnIndex"), status = Field<int>(journal, "statusColumnIndex");
            Assert.Equal(new[] { "Office Expenses", "Cash" }, new[] { sheet.Range[3, ledger].DisplayText, sheet.Range[4, ledger].DisplayText });

            // An account Zoho lacks is flagged; the user writes one Zoho holds and uploads.
            sheet.Range[3, ledger].Value += " " + Tag;
            Assert.Contains("Missing Ledger", WithDialogsAnswered(() => Click(journal, "btnVerify_Click")));
            sheet.Range[3, ledger].Value = "Office Supplies";
            sheet.Range[4, ledger].Value = "Other Charges";
            WithDialogsAnswered(() => Click(journal, "btnUpload_Click"));
            Assert.Equal(new[] { "Uploaded", "Uploaded" }, new[] { sheet.Range[3, status].DisplayText, sheet.Range[4, status].DisplayText });
        }
    }
}
