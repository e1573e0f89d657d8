/*
 * Drives the QuickBooks to Zoho Books migration screens as a user would. Each test opens the hub
 * through QuickBooksToZoho, fetches QuickBooks data into a screen's spreadsheet for a chosen date
 * or range, and edits cells to match what Zoho holds. It then verifies and uploads, and reads the
 * result back from the Zoho service through the business and service layer classes. Names and
 * numbers get the run's Number appended, so each run creates and finds its own accounts, contacts
 * and documents among those that earlier runs left behind. The shared _zoho configuration gets a
 * fresh access token each time a hub is built.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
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
using Syncfusion.XlsIO;
using Tests.QuickBooks;
using Tests.Zoho;
using Utility;
using Xunit;
using ZohoBusinessLayer;
using ZohoServiceLayer;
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
        /// <summary>
        /// Shared by every screen and direct Zoho call in the class; the organization id here is
        /// the same one the bills query in the sales-and-bills test puts in its URL.
        /// </summary>
        private readonly ZohoConfiguration _zoho = new ZohoConfiguration { OrganizationId = "60000000001", ClientId = "client", ClientSecret = "secret", RefreshToken = "refresh" };

        /// <summary>The QuickBooks to Zoho screen, the QuickBooks company and its token entered by hand.</summary>
        private QuickBooksZohoMigrationForm QuickBooksToZoho()
        {
            // Runs on every hub build, so each test's screens and its later direct Zoho reads use
            // an access token taken from the refresh token just before.
            _zoho.AccessToken = new ZohoAuthBl().GetAccessTokenFromRefreshToken(_zoho).access_token;
            var metadata = Metadata();
            var fileUtility = new FileUtility();
            // The access list grants only QB_TO_ZOHO, which is the migration this hub is opened
            // for.
            var access = new UserAuthorizationResult { AccessList = new List<string> { "QB_TO_ZOHO" } };
            var form = new QuickBooksZohoMigrationForm(fileUtility, new UIHelper(fileUtility, metadata), metadata, _zoho, new QuickBooksConfiguration(), access);
            // The configuration form is opened from the hub and saved with a realm id and token
            // typed in; Single throws unless exactly one such form is open.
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
                // Opening the ledger migration asks for an opening balance date first; choosing 31
                // Dec 2023 and OK opens the master data import form read below.
                Click(hub, "btnQuickBooksToZohoLedgersMigrations_Click");
                var dateForm = Application.OpenForms.OfType<QuickBooksOpeningBalanceDateSelectorForm>().Single();
                Field<DateTimePicker>(dateForm, "dtpOpeningBalanceDate").Value = new DateTime(2023, 12, 31);
                Click(dateForm, "btnOk_Click");
            });
            var import = Application.OpenForms.OfType<QuickBooksZohoMasterDataImportForm>().Single();
            var sheet = Field<Spreadsheet>(import, "masterDataSpreadSheet");
            // Rows yields each data row keyed by header; the first data row is sheet row 3, so a
            // name at list index i sits at row 3 + i.
            var names = Rows(sheet).Select(r => r["Name"]).ToList();
            Assert.Contains("Asha Traders", names);

            // New names (the stand-in keeps what earlier runs created); the receivable account comes with its Zoho account type.
            int name = Field<int>(import, "nameColumnIndex"), parent = Field<int>(import, "zohoParentNameColumnIndex");
            // The Accounts Receivable row already carries its Zoho type in the parent column, with
            // no mapping needed.
            Assert.Equal("accounts_receivable", sheet.ActiveSheet.Range[3 + names.IndexOf("Accounts Receivable"), parent].DisplayText);
            // Renaming every row gives this run's own accounts; with five names, for example, rows
            // 3 to 7 are renamed.
            for (int r = 0; r < names.Count; r++) sheet.ActiveSheet.Range[3 + r, name].Value = names[r] + " " + Number;
            // The parent map lists the QuickBooks parent of the last row too; mapped there and applied, it sets that row's Zoho parent.
            WithDialogsAnswered(() => Call(import, "splitGenericActoions_DropDowItemClicked", null, new ToolStripItemClickedEventArgs(new ToolStripMenuItem("View Parent Map"))));
            var mapForm = Application.OpenForms.OfType<ZohoParentLedgerMapForm>().Single();
            var map = Field<Spreadsheet>(mapForm, "ledgerMapSpreadSheet").ActiveSheet;
            // Searches column 1 of rows 2 to 21 for Sundry Creditors and writes the Zoho type in
            // column 2; First throws if the name is not in those rows.
            map.Range[Enumerable.Range(2, 20).First(r => map.Range[r, 1].DisplayText == "Sundry Creditors"), 2].Value = "other_current_liability";
            WithDialogsAnswered(() => Click(mapForm, "btnSave_Click"));
            WithDialogsAnswered(() => Call(import, "splitGenericActoions_DropDowItemClicked", null, new ToolStripItemClickedEventArgs(new ToolStripMenuItem("Apply Parent Map"))));
            // The last data row is 2 + names.Count, for example row 7 when there are five names.
            Assert.Equal("other_current_liability", sheet.ActiveSheet.Range[2 + names.Count, parent].DisplayText);
            // A row whose Zoho parent is cleared is flagged, and then chosen again.
            var receivable = sheet.ActiveSheet.Range[3 + names.IndexOf("Accounts Receivable"), parent];
            receivable.Value = "";
            // With one parent cleared, Verify is expected to raise a single dialog reading ERROR,
            // and the cell gets a comment naming the problem.
            Assert.Equal(new[] { "ERROR" }, WithDialogsAnswered(() => Click(import, "btnVerify_Click")));
            Assert.Equal("Kindly select valid parent name.", receivable.Comment.Text);
            receivable.Value = "accounts_receivable";
            WithDialogsAnswered(() => Click(import, "btnUpload_Click"));
            // Sales is among the renamed masters, so finding Sales with this run's Number in
            // Zoho's chart of accounts shows the upload reached the service.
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
                // Start and end are set to the same day, so only the journals of 15 Apr 2023 are
                // fetched.
                Field<DateTimePicker>(criteria, "dtpStartDate").Value = Field<DateTimePicker>(criteria, "dtpEndDate").Value = new DateTime(2023, 4, 15);
                Click(criteria, "btnOk_Click");
            });
            var journal = Application.OpenForms.OfType<ZohoJournalByRowForm>().Single();
            var sheet = Field<Spreadsheet>(journal, "journalSpreadSheet").ActiveSheet;
            int ledger = Field<int>(journal, "ledgerNameColumnIndex"), status = Field<int>(journal, "statusColumnIndex");
            // The fetched journal has two lines, at rows 3 and 4; their ledger names are checked
            // before they are edited.
            Assert.Equal(new[] { "Office Expenses", "Cash" }, new[] { sheet.Range[3, ledger].DisplayText, sheet.Range[4, ledger].DisplayText });

            // An account Zoho lacks is flagged; the user writes one Zoho holds and uploads.
            sheet.Range[3, ledger].Value += " " + Number;
            Assert.Contains("Missing Ledger", WithDialogsAnswered(() => Click(journal, "btnVerify_Click")));
            sheet.Range[3, ledger].Value = "Office Supplies";
            sheet.Range[4, ledger].Value = "Other Charges";
            WithDialogsAnswered(() => Click(journal, "btnUpload_Click"));
            // Both lines are checked in the status column after upload, once their ledgers are
            // names Zoho holds.
            Assert.Equal(new[] { "Uploaded", "Uploaded" }, new[] { sheet.Range[3, status].DisplayText, sheet.Range[4, status].DisplayText });
        }

        /// <summary>
        /// This run's CGST and SGST accounts of the type under the parent (Zoho counts as tax ledgers only those), made before the
        /// screen opens; gives the step that maps QuickBooks's tax columns of a sheet to them.
        /// </summary>
        private Action<IWorksheet> TaxAccounts(string prefix, string type, string parentId)
        {
            // Each account call gets a fresh row of this table with Status and StatusComments
            // columns; the table is not read afterwards.
            var rows = new DataTable { Columns = { "Status", "StatusComments" } };
            foreach (var tax in new[] { "CGST ", "SGST " })
                new ZohoChartAccountService(_zoho).AddZohoChartOfAccounts(new ChartOfAccountsRequestObject { account_name = prefix + tax + Number, account_type = type, parent_account_id = parentId }, rows.Rows.Add());
            // Only headers ending in GST 9% are renamed: with prefix Input and Number 42, CGST 9%
            // becomes Input CGST 42, the account just created.
            return sheet => Headers(sheet, h => h.EndsWith("GST 9%") ? prefix + h.Replace("9%", Number) : h);
        }

        /// <summary>The user renames the sheet's headers (row 2).</summary>
        private static void Headers(IWorksheet sheet, Func<string, string> name)
        {
            // Scans columns 1 to 39 of header row 2 and writes only the headers that the function
            // changes, leaving the rest untouched.
            for (int c = 1; c < 40; c++) if (name(sheet.Range[2, c].DisplayText) != sheet.Range[2, c].DisplayText) sheet.Range[2, c].Value = name(sheet.Range[2, c].DisplayText);
        }

        [Fact]
        public void QuickBooksSalesAndBillsWithAndWithoutItemsOfTheRangeReachTheZohoSheetsAndPartiesZohoLacksAreFlaggedThenUploaded()
        {
            var hub = QuickBooksToZoho();
            // This run's customer, supplier and tax accounts (the stand-in keeps earlier runs'), to which the user corrects the documents.
            foreach (var party in new[] { "Asha Traders ", "Chetan Supplies " }) new ZohoContactBl().AddZohoContacts(_zoho, new CreateNewContactRequestObject { contact_name = party + Number });
            // Single throws if no contact or more than one has the name with this run's Number;
            // the ledger id is what posted documents carry as their party id.
            string Contact(string name) => new ZohoContactBl().GetZohoContacts(_zoho).Single(c => c.Name == name + " " + Number).LedgerId;
            var salesTaxes = TaxAccounts("", "other_current_liability", "460000000000306");
            // Reuses the input_tax_credits account if Zoho already has one, else creates it as an
            // other_current_asset and takes the id from the response; the purchase tax accounts
            // are created under it.
            var inputTaxCredits = new ZohoLedgerBl().GetChartOfAccounts(_zoho).FirstOrDefault(a => a.Name == "input_tax_credits")?.LedgerId ?? new ZohoChartAccountService(_zoho)
                .AddZohoChartOfAccounts(new ChartOfAccountsRequestObject { account_name = "input_tax_credits", account_type = "other_current_asset" }, new DataTable { Columns = { "Status", "StatusComments" } }.Rows.Add()).chart_of_account.account_id;
            var purchaseTaxes = TaxAccounts("Input ", "other_current_asset", inputTaxCredits);
            // A 2020 range is expected to fetch no invoices, so the sheet has no rows with an
            // invoice number.
            var none = Fetch<ZohoSalesForm>(hub, "btnSalesDataMigration_Click", new DateTime(2020, 1, 1), new DateTime(2020, 12, 31));
            Assert.Empty(Rows(Field<Spreadsheet>(none, "salesSpreadSheet"), "Invoice_Number"));

            var sales = Fetch<ZohoSalesForm>(hub, "btnSalesDataMigration_Click", new DateTime(2023, 6, 1), new DateTime(2023, 6, 30));
            var sheet = Field<Spreadsheet>(sales, "salesSpreadSheet");
            var invoice = Rows(sheet, "Invoice_Number").Single();
            Assert.Equal(("INV-101", "Asha Traders", "11800.00"), (invoice["Invoice_Number"], invoice["Customer_Name"], invoice["Total"]));
            // Asha Traders is not yet a Zoho customer under the name fetched, so Verify reports
            // Missing Ledger and comments the customer cell in row 3.
            Assert.Contains("Missing Ledger", WithDialogsAnswered(() => Click(sales, "BtnVerify_Click")));
            Assert.Equal("Kindly select valid customer name.", sheet.ActiveSheet.Range[3, Field<int>(sales, "customerNameColumnIndex")].Comment.Text);
            sheet.ActiveSheet.Range[3, Field<int>(sales, "customerNameColumnIndex")].Value += " " + Number;
            // The invoice number also gets Number, so the posted invoice can be picked out by
            // INV-101- plus Number.
            sheet.ActiveSheet.Range[3, Field<int>(sales, "invoiceNumberColumnIndex")].Value += "-" + Number;
            // Renames the sheet's GST headers to the run's sales tax accounts created before the
            // screen opened.
            salesTaxes(sheet.ActiveSheet);
            WithDialogsAnswered(() => Click(sales, "BtnUpload_Click"));
            // Single throws unless exactly one Zoho invoice has this run's number.
            var posted = JObject.Parse(new ZohoInvoiceService(_zoho).GetZohoInvoices())["invoices"].Single(i => (string)i["invoice_number"] == "INV-101-" + Number);
            Assert.Equal((Contact("Asha Traders"), "2023-06-10", "460000000000301", 10000m, "930679000000025423"), ((string)posted["customer_id"], (string)posted["date"],
                (string)posted["line_items"].Single()["account_id"], (decimal)posted["line_items"][0]["rate"], (string)posted["line_items"][0]["tax_id"]));

            var purchase = Fetch<ZohoPurchaseForm>(hub, "btnPurchaseDataMigration_Click", new DateTime(2023, 6, 1), new DateTime(2023, 6, 30));
            sheet = Field<Spreadsheet>(purchase, "purchaseSpreadSheet");
            var bill = Rows(sheet, "Invoice_Number").Single();
            Assert.Equal(("B-201", "Chetan Supplies", "1000", "5720.00"), (bill["Invoice_Number"], bill["Supplier_Name"], bill["Office Expenses"], bill["Total"]));
            Assert.Contains("Missing Ledger", WithDialogsAnswered(() => Click(purchase, "btnVerify_Click")));
            // The supplier cell's comment wording differs from the sales screen's customer
            // comment.
            Assert.Equal("Ledger does not exists in Zoho.", sheet.ActiveSheet.Range[3, Field<int>(purchase, "supplierNameColumnIndex")].Comment.Text);
            sheet.ActiveSheet.Range[3, Field<int>(purchase, "supplierNameColumnIndex")].Value += " " + Number;
            sheet.ActiveSheet.Range[3, Field<int>(purchase, "invoiceNumberColumnIndex")].Value += "-" + Number;
            // Moves the widget and office expense columns to Zoho accounts by renaming their
            // headers.
            Headers(sheet.ActiveSheet, h => h == "Widget" ? "Cost of Goods Sold" : h == "Office Expenses" ? "Office Supplies" : h);
            purchaseTaxes(sheet.ActiveSheet);
            // The hub's screens share their ledger lists: the user refreshes them, so that the purchase taxes replace the sales ones.
            WithDialogsAnswered(() => Call(purchase, "splitGenericActoions_DropDowItemClicked", null, new ToolStripItemClickedEventArgs(new ToolStripMenuItem("Refresh Ledgers"))));
            // The bill's GST is on the widgets alone, so over the whole bill it makes no Zoho tax; the user also bills them
            // apart (a tax group of their 18%) and the stationery without tax.
            var bills = sheet.ActiveSheet;
            int Column(IWorksheet rows, string header) => Enumerable.Range(1, 40).First(c => rows.Range[2, c].DisplayText == header);
            // Rows 4 and 5 start as copies of row 3's first 39 cells; B-202 then holds only the
            // widgets, 4000 with 360 CGST and 360 SGST for a total of 4720, and B-203 only
            // stationery of 1000 with no tax.
            foreach (var (row, number, goods, stationery, tax) in new[] { (4, "B-202-", "4000", "", "360"), (5, "B-203-", "", "1000", "") })
            {
                for (int c = 1; c < 40; c++) bills.Range[row, c].Value = bills.Range[3, c].Value;
                (bills.Range[row, Column(bills, "Invoice_Number")].Value, bills.Range[row, Column(bills, "Cost of Goods Sold")].Value) = (number + Number, goods);
                (bills.Range[row, Column(bills, "Office Supplies")].Value, bills.Range[row, Column(bills, "Total")].Value) = (stationery, tax == "" ? "1000" : "4720");
                bills.Range[row, Column(bills, "Input CGST " + Number)].Value = bills.Range[row, Column(bills, "Input SGST " + Number)].Value = tax;
            }
            WithDialogsAnswered(() => Click(purchase, "btnUpload_Click"));
            // The original row 3 bill keeps its GST over its whole amount; 720 of GST over a 5,000
            // base, for example, gives the 14.4% that the status comment reports.
            Assert.Contains("tax of 14.4% does not exists.", bills.Range[3, Field<int>(purchase, "statusCommentsColumnIndex")].DisplayText);
            // Lists bills with a GET to the configured Zoho Books URL and picks the one numbered
            // with the prefix and Number; Single throws if none or several match.
            JToken Bill(string number) => JObject.Parse(new ZohoBaseService(_zoho).SendGetRequest(ConfigurationManager.AppSettings["ZohoBooksUrl"] + "bills?organization_id=60000000001"))["bills"].Single(b => (string)b["bill_number"] == number + Number);
            posted = Bill("B-202-");
            Assert.Equal((Contact("Chetan Supplies"), "2023-06-12", "460000000000303", "930679000000025423"), ((string)posted["vendor_id"], (string)posted["date"],
                (string)posted["line_items"].Single()["account_id"], (string)posted["line_items"][0]["tax_id"]));
            // The stationery-only bill's single line carries no tax id.
            Assert.Equal(("460000000000304", null), ((string)Bill("B-203-")["line_items"].Single()["account_id"], (string)Bill("B-203-")["line_items"][0]["tax_id"]));

            var withItems = Fetch<ZohoPurchaseWithInventoryForm>(hub, "btnPurchaseWithInventoryDataMigration_Click", new DateTime(2023, 6, 1), new DateTime(2023, 6, 30));
            sheet = Field<Spreadsheet>(withItems, "purchaseWithInventorySpreadSheet");
            Assert.Equal(("B-201", "Chetan Supplies"), Rows(sheet, "Invoice_Number").Select(r => (r["Invoice_Number"], r["Supplier_Name"])).First());
            // Validation is called directly with false and is expected to fail, listing the
            // supplier among the invalid party ledgers.
            WithDialogsAnswered(() => Assert.False((bool)Call(withItems, "PopulateResultDataTableAndValidateData", false)));
            Assert.Contains("Chetan Supplies", Field<List<string>>(withItems, "invalidPurchasePartyNameLedgers"));
            // The user writes Zoho's supplier and account and a voucher type, and the item is created; the widgets' line takes the tax group of their GST.
            var lines = sheet.ActiveSheet;
            lines.Range[3, Field<int>(withItems, "supplierNameColumnIndex")].Value += " " + Number;
            lines.Range[3, Field<int>(withItems, "invoiceNumberColumnIndex")].Value = "B-204-" + Number;
            (lines.Range[3, Column(lines, "Purchase_Ledger_Name")].Value, lines.Range[3, Column(lines, "Voucher_Type")].Value) = ("Cost of Goods Sold", "Purchase");
            lines.Range[3, Field<int>(withItems, "inventoryNameColumnIndex")].Value += " " + Number;
            lines.Range[3, Field<int>(withItems, "inventoryUnitOfMeasurementColumnIndex")].Value = "Nos";
            purchaseTaxes(lines);
            // Verify is expected to end on Missing Inventory, after which a CreateInventoryForm is
            // open; the last one opened is used to create the item.
            Assert.Equal("Missing Inventory", WithDialogsAnswered(() => Click(withItems, "btnVerify_Click"), "Missing Inventory").Last());
            WithDialogsAnswered(() => Click(Application.OpenForms.OfType<CreateInventoryForm>().Last(), "btnCreate_Click"));
            WithDialogsAnswered(() => Click(withItems, "btnUpload_Click"));
            // The item line takes the same tax id as the sales invoice's line, once the purchase
            // tax headers are applied.
            Assert.Equal("930679000000025423", (string)Bill("B-204-")["line_items"].Single()["tax_id"]);
        }

        [Fact]
        public void QuickBooksSalesWithInventoryReachZohoOnceTheCustomerAndItemAreCreated()
        {
            var hub = QuickBooksToZoho();
            var taxes = TaxAccounts("", "other_current_liability", "460000000000306");
            var sales = Fetch<ZohoSalesWithInventoryForm>(hub, "btnSalesWithInventoryDataMigration_Click", new DateTime(2023, 6, 1), new DateTime(2023, 6, 30));
            var sheet = Field<Spreadsheet>(sales, "salesWithInventorySpreadSheet").ActiveSheet;
            taxes(sheet);
            // The invoice number gets this run's Number so the posted invoice can be told apart
            // from earlier runs'.
            sheet.Range[3, Field<int>(sales, "invoiceNumberColumnIndex")].Value = "INV-101-" + Number;

            // The returned customer name is looked up among Zoho contacts below to match the
            // posted invoice's customer id.
            var customer = UploadWithNewPartyAndItem(sales, "salesWithInventorySpreadSheet", "customerNameColumnIndex", "pcs", typeof(ZohoCreateNewLedgerForm), typeof(ZohoCreateInventoryForm));
            var invoice = JObject.Parse(new ZohoInvoiceService(_zoho).GetZohoInvoices())["invoices"].Single(i => (string)i["invoice_number"] == "INV-101-" + Number);
            Assert.Equal(new ZohoContactBl().GetZohoContacts(_zoho).Single(c => c.Name == customer).LedgerId, (string)invoice["customer_id"]);
            // The invoice keeps the QuickBooks date and the item line's quantity of 10 at a rate
            // of 1000.
            Assert.Equal(("2023-06-10", 10m, 1000m), ((string)invoice["date"], (decimal)invoice["line_items"][0]["quantity"], (decimal)invoice["line_items"][0]["rate"]));
        }

        [Fact]
        public void QuickBooksBankRegisterImportedFromTheZohoScreenReachesTally() => BankRegisterReachesTally(QuickBooksToZoho());
    }
}
