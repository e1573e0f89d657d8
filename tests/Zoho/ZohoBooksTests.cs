/*
 * Exercises the Zoho business-layer classes directly against a local Zoho Books server. The class
 * fixture starts that server, and SignedIn exchanges a refresh token for an access token on it.
 * Each test posts records through the business layer, then reads them back as JSON through the
 * service layer to compare stored fields. Record names carry a random six-character suffix so that
 * repeated runs against one long-running server never collide.
 */
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using BusinessEntity;
using BusinessEntity.Interface;
using BusinessEntity.Zoho;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;
using ZohoBusinessLayer;
using ZohoResponseEntity;
using ZohoServiceLayer;
using ZohoServiceLayer.Invoice;

namespace Tests.Zoho
{
    /// <summary>
    /// Starts the Zoho Books stand-in on the port of the ZohoBooksUrl setting, unless one already runs there.
    /// </summary>
    public class ZohoStandInFixture : IDisposable
    {
        /// <summary>
        /// Stays null when another process already serves the port, and Dispose then has nothing to
        /// close.
        /// </summary>
        private readonly HttpListener listener;

        public ZohoStandInFixture()
        {
            // The port comes from the ZohoBooksUrl app setting, and the server is given books.json
            // from the test output folder. A listener or socket error is taken to mean a server is
            // already there; any other exception fails the fixture.
            try { listener = ZohoStandIn.Program.Start(new Uri(ConfigurationManager.AppSettings["ZohoBooksUrl"]).Port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "books.json")); }
            catch (Exception ex) when (ex is HttpListenerException || ex is System.Net.Sockets.SocketException) { /* already running at that address */ }
        }

        public void Dispose() => listener?.Close();
    }

    public class ZohoBooksTests : IClassFixture<ZohoStandInFixture>
    {
        /// <summary>
        /// Both Zoho test classes sign in through this method. It contacts the server at call time,
        /// so the fixture must already be running, which xUnit ensures by creating class fixtures
        /// before the test class.
        /// </summary>
        internal static IZohoConfiguration SignedIn()
        {
            // The organization id must equal the one the tests write into their raw request URLs.
            var configuration = new ZohoConfiguration { OrganizationId = "60000000001", ClientId = "client", ClientSecret = "secret", RefreshToken = "refresh" };
            configuration.AccessToken = new ZohoAuthBl().GetAccessTokenFromRefreshToken(configuration).access_token;
            return configuration;
        }

        [Fact]
        public void ItemContactAndInvoiceArePostedAndReadBack()
        {
            var configuration = SignedIn();
            // The stand-in may run for several test runs, so each run's names are its own.
            var run = Guid.NewGuid().ToString("N").Substring(0, 6);
            var item = new CreateInventoryRequestObject { name = "Blue Pen " + run, unit = "pcs", product_type = "goods", is_taxable = true,
                item_tax_preferences = new[] { new CreateInventoryRequestObject.Item_Tax_Preferences { tax_id = "930679000000025423", tax_specification = "intra" } } };
            // The reply's message text is the only check on each item creation.
            Assert.Equal("The item has been added.", new ZohoInventoryBl().CreateZohoInventory(configuration, item).message);
            // An item that carries no tax has no tax preferences.
            Assert.Equal("The item has been added.", new ZohoInventoryBl().CreateZohoInventory(configuration, new CreateInventoryRequestObject { name = "Gift Card " + run, unit = "pcs", product_type = "goods",
                item_tax_preferences = new CreateInventoryRequestObject.Item_Tax_Preferences[0] }).message);
            // A code of 0 in the reply marks the contact as created.
            Assert.Equal(0, new ZohoContactBl().AddZohoContacts(configuration, new CreateNewContactRequestObject { contact_name = "Asha Stores " + run }).code);

            var stockItems = new ZohoInventoryBl().GetZohoInventories(configuration);
            var contacts = new ZohoContactBl().GetZohoContacts(configuration);
            // The taxable item reports 18 from the tax its preference names, while the item with
            // no preferences reports 0.
            Assert.Equal(18m, stockItems.Single(s => s.Name == "Blue Pen " + run).TaxRate);
            Assert.Equal(0m, stockItems.Single(s => s.Name == "Gift Card " + run).TaxRate);
            var customer = contacts.Single(c => c.Name == "Asha Stores " + run);

            // The rows imitate an import sheet by column header. Both rows share one invoice
            // number, so they become two line items of a single invoice, in row order.
            var table = new DataTable();
            foreach (var column in new[] { "Customer_Name", "Inventory_Name", "Sales_Ledger_Name", "Invoice_Number", "Place_of_Supply", "Invoice_Date", "Inventory_Rate", "Inventory_Qty", "Inventory_UOM", "Narration", "Output IGST" })
                table.Columns.Add(column);
            table.Rows.Add("Asha Stores " + run, "Blue Pen " + run, "Sales", "INV-" + run, "KA", "2024-04-02", "10", "3", "pcs", "Pens & ink", "5.4");
            // The empty Output IGST value is what leaves this row's line untaxed.
            table.Rows.Add("Asha Stores " + run, "Gift Card " + run, "Sales", "INV-" + run, "KA", "2024-04-02", "50", "1", "pcs", "Pens & ink", "");
            var reply = new ZohoInvoiceBl().CreateZohoInvoiceForSalesWithInventory(configuration, table.Rows.Cast<DataRow>().ToList(), contacts, stockItems);
            Assert.Equal("The invoice has been created.", reply.message);

            // The invoice is found by its run-specific number, because the server may hold
            // invoices from earlier runs.
            var invoice = JObject.Parse(new ZohoInvoiceService(configuration).GetZohoInvoices())["invoices"].Single(i => (string)i["invoice_number"] == "INV-" + run);
            Assert.Equal(customer.LedgerId, (string)invoice["customer_id"]);
            Assert.Equal("2024-04-02", (string)invoice["date"]);
            // The stored notes come back HTML-encoded, so the ampersand in the narration reads as
            // &amp;.
            Assert.Equal("Pens &amp; ink", (string)invoice["notes"]);
            Assert.Equal(3m, (decimal)invoice["line_items"][0]["quantity"]);
            Assert.Equal(stockItems.Single(s => s.Name == "Gift Card " + run).Id, (string)invoice["line_items"][1]["item_id"]);
            // The pen's line takes the IGST tax its row's 18% makes, the gift card's line no tax.
            Assert.Equal(("930679000000025339", null), ((string)invoice["line_items"][0]["tax_id"], (string)invoice["line_items"][1]["tax_id"]));
        }

        [Fact]
        public void AccountIsCreatedWithItsOpeningBalanceAndARepeatIsMarkedFailed()
        {
            var configuration = SignedIn();
            // The random suffix keeps the account new on every run, so the first row always
            // succeeds.
            var name = "Petty Cash " + Guid.NewGuid().ToString("N").Substring(0, 6);
            var table = new DataTable();
            foreach (var column in new[] { "Name", "Zoho_Parent", "Credit", "Debit", "Status", "StatusComments" })
                table.Columns.Add(column);
            // Only the first row carries a Debit. The second row repeats the name and is expected
            // to be rejected by Zoho.
            var first = table.Rows.Add(name, "cash", "", "500.50");
            var repeat = table.Rows.Add(name, "cash", "", "");

            // Neither call's result is used; each outcome is read afterwards from the row's Status
            // and StatusComments columns.
            new ZohoLedgerBl().AddChartOfAccounts(configuration, first, new DateTime(2024, 4, 1));
            new ZohoLedgerBl().AddChartOfAccounts(configuration, repeat, new DateTime(2024, 4, 1));

            Assert.Equal("Success", first["Status"]);
            Assert.Equal("Failed", repeat["Status"]);
            // The failed row's comment holds the request JSON, including the account name.
            Assert.Contains($"\"account_name\":\"{name}\"", repeat["StatusComments"].ToString());
            var account = new ZohoLedgerBl().GetChartOfAccounts(configuration).Single(l => l.Name == name).LedgerId;
            // Zoho keeps each account's opening balance.
            var balance = JsonConvert.DeserializeObject<UpdateOpeningBalanceResponseRootobject>(new ZohoBaseService(configuration).SendGetRequest(
                ConfigurationManager.AppSettings["ZohoBooksUrl"] + "settings/openingbalances?organization_id=60000000001")).opening_balance.accounts.Single(a => a.account_id == account);
            // The amount is a float, so the Debit of 500.50 is compared as 500.5f.
            Assert.Equal(("debit", 500.5f), (balance.debit_or_credit, balance.amount));
        }
    }
}
