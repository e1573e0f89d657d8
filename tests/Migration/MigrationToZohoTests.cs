using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using BusinessEntity;
using BusinessEntity.Zoho;
using JaldeTix;
using JaldeTix.Helper;
using JaldeTix.QBToZoho;
using Newtonsoft.Json.Linq;
using Syncfusion.Windows.Forms.Spreadsheet;
using Tests.QuickBooks;
using Tests.Zoho;
using Utility;
using Xunit;
using ZohoBusinessLayer;
using ZohoServiceLayer.ChartOfAccounts;
using ZohoServiceLayer.Invoice;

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
            for (int r = 0; r < names.Count; r++) sheet.ActiveSheet.Range[3 + r, name].Value = names[r] + " " + Number;
            Assert.Equal(new[] { "ERROR" }, WithDialogsAnswered(() => Click(import, "btnVerify_Click")));
            var receivable = sheet.ActiveSheet.Range[3 + names.IndexOf("Accounts Receivable"), parent];
            Assert.Equal("Kindly select valid parent name.", receivable.Comment.Text);
            receivable.Value = "accounts_receivable";
            WithDialogsAnswered(() => Click(import, "btnUpload_Click"));
            var accounts = new ZohoLedgerBl().GetChartOfAccounts(_zoho).Select(l => l.Name).ToList();
            Assert.Contains("Sales " + Number, accounts);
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
            sheet.Range[3, ledger].Value += " " + Number;
            Assert.Contains("Missing Ledger", WithDialogsAnswered(() => Click(journal, "btnVerify_Click")));
            sheet.Range[3, ledger].Value = "Office Supplies";
            sheet.Range[4, ledger].Value = "Other Charges";
            WithDialogsAnswered(() => Click(journal, "btnUpload_Click"));
            Assert.Equal(new[] { "Uploaded", "Uploaded" }, new[] { sheet.Range[3, status].DisplayText, sheet.Range[4, status].DisplayText });
        }

        /// <summary>
        /// Upload is not run: these screens post an invoice whose request the code leaves empty
        /// (ZohoInvoiceBl.GenerateCreateInvoiceRequestObject does not read the row).
        /// </summary>
        [Fact]
        public void QuickBooksSalesAndBillsWithAndWithoutItemsOfTheRangeReachTheZohoSheetsAndPartiesZohoLacksAreFlagged()
        {
            var hub = QuickBooksToZoho();
            var none = Fetch<ZohoSalesForm>(hub, "btnSalesDataMigration_Click", new DateTime(2020, 1, 1), new DateTime(2020, 12, 31));
            Assert.Empty(Rows(Field<Spreadsheet>(none, "salesSpreadSheet"), "Invoice_Number"));

            var sales = Fetch<ZohoSalesForm>(hub, "btnSalesDataMigration_Click", new DateTime(2023, 6, 1), new DateTime(2023, 6, 30));
            var sheet = Field<Spreadsheet>(sales, "salesSpreadSheet");
            var invoice = Rows(sheet, "Invoice_Number").Single();
            Assert.Equal(("INV-101", "Asha Traders", "11800.00"), (invoice["Invoice_Number"], invoice["Customer_Name"], invoice["Total"]));
            Assert.Contains("Missing Ledger", WithDialogsAnswered(() => Click(sales, "BtnVerify_Click")));
            Assert.Equal("Kindly select valid customer name.", sheet.ActiveSheet.Range[3, Field<int>(sales, "customerNameColumnIndex")].Comment.Text);

            var purchase = Fetch<ZohoPurchaseForm>(hub, "btnPurchaseDataMigration_Click", new DateTime(2023, 6, 1), new DateTime(2023, 6, 30));
            sheet = Field<Spreadsheet>(purchase, "purchaseSpreadSheet");
            var bill = Rows(sheet, "Invoice_Number").Single();
            Assert.Equal(("B-201", "Chetan Supplies", "1000", "5720.00"), (bill["Invoice_Number"], bill["Supplier_Name"], bill["Office Expenses"], bill["Total"]));
            Assert.Contains("Missing Ledger", WithDialogsAnswered(() => Click(purchase, "btnVerify_Click")));
            Assert.Equal("Ledger does not exists in Zoho.", sheet.ActiveSheet.Range[3, Field<int>(purchase, "supplierNameColumnIndex")].Comment.Text);

            var withItems = Fetch<ZohoPurchaseWithInventoryForm>(hub, "btnPurchaseWithInventoryDataMigration_Click", new DateTime(2023, 6, 1), new DateTime(2023, 6, 30));
            sheet = Field<Spreadsheet>(withItems, "purchaseWithInventorySpreadSheet");
            Assert.Equal(("B-201", "Chetan Supplies"), Rows(sheet, "Invoice_Number").Select(r => (r["Invoice_Number"], r["Supplier_Name"])).First());
            WithDialogsAnswered(() => Assert.False((bool)Call(withItems, "PopulateResultDataTableAndValidateData", false)));
            Assert.Contains("Chetan Supplies", Field<List<string>>(withItems, "invalidPurchasePartyNameLedgers"));
        }

        [Fact]
        public void QuickBooksSalesWithInventoryReachZohoOnceTheCustomerAndItemAreCreated()
        {
            var hub = QuickBooksToZoho();
            // Zoho counts as tax ledgers only accounts under GST Payable: this run's two, to which the user maps QuickBooks's tax columns.
            var rows = new DataTable { Columns = { "Status", "StatusComments" } };
            foreach (var tax in new[] { "CGST ", "SGST " })
                new ZohoChartAccountService(_zoho).AddZohoChartOfAccounts(new ChartOfAccountsRequestObject { account_name = tax + Number, account_type = "other_current_liability", parent_account_id = "460000000000306" }, rows.Rows.Add());
            var sales = Fetch<ZohoSalesWithInventoryForm>(hub, "btnSalesWithInventoryDataMigration_Click", new DateTime(2023, 6, 1), new DateTime(2023, 6, 30));
            var sheet = Field<Spreadsheet>(sales, "salesWithInventorySpreadSheet").ActiveSheet;
            for (int c = 1; c < 40; c++) if (sheet.Range[2, c].DisplayText.EndsWith("GST 9%")) sheet.Range[2, c].Value = sheet.Range[2, c].DisplayText.Replace("9%", Number);
            sheet.Range[3, Field<int>(sales, "invoiceNumberColumnIndex")].Value = "INV-101-" + Number;

            var customer = UploadWithNewPartyAndItem(sales, "salesWithInventorySpreadSheet", "customerNameColumnIndex", "pcs", typeof(ZohoCreateNewLedgerForm), typeof(ZohoCreateInventoryForm));
            var invoice = JObject.Parse(new ZohoInvoiceService(_zoho).GetZohoInvoices())["invoices"].Single(i => (string)i["invoice_number"] == "INV-101-" + Number);
            Assert.Equal(new ZohoContactBl().GetZohoContacts(_zoho).Single(c => c.Name == customer).LedgerId, (string)invoice["customer_id"]);
            Assert.Equal(("2023-06-10", 10m, 1000m), ((string)invoice["date"], (decimal)invoice["line_items"][0]["quantity"], (decimal)invoice["line_items"][0]["rate"]));
        }

        [Fact]
        public void QuickBooksBankRegisterImportedFromTheZohoScreenReachesTally() => BankRegisterReachesTally(QuickBooksToZoho());
    }
}
