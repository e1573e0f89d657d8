/*
 * Calls the QuickBooks business-layer classes directly, against the StandInServer that the fixture
 * starts from the company.json file in the output folder. The server listens on the port of
 * QuickBooksServer.Url. The tests check the data as read from that company: accounts, trial
 * balance, customers, invoices, the 401 error message and a full sign-in. xUnit makes a new test
 * class instance for each test, so the token changes made in one test do not carry over to
 * another. QuickBookData.TaxEntities is static, however, and is shared by every test that sets it.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using BusinessEntity;
using BusinessEntity.QuickBooks;
using Intuit.Ipp.Core;
using Intuit.Ipp.OAuth2PlatformClient;
using QuickBooksBusinessLayer;
using QuickBooksStandIn;
using Xunit;

namespace Tests.QuickBooks
{
    public class QuickBooksServerFixture
    {
        public QuickBooksServerFixture()
        {
            // When the address is already taken, the test assumes a running server from another
            // fixture instance and goes on.
            try { new StandInServer(new Uri(QuickBooksServer.Url).Port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "company.json")).Start(); }
            catch (Exception ex) when (ex is HttpListenerException || ex is SocketException) { /* already running at that address */ }
        }
    }

    public class QuickBooksTests : IClassFixture<QuickBooksServerFixture>
    {
        private readonly QuickBooksConfiguration _configuration = new QuickBooksConfiguration { RealmId = "9130350000000001", AccessToken = "sample-access-token", MinorVersion = "65" };

        /// <summary>
        /// The bounds are parsed from strings such as 2023-06-01, read by DateTime.Parse under the
        /// current culture.
        /// </summary>
        private static FilterCriteria Range(string from, string to) => new FilterCriteria { StartDateTime = DateTime.Parse(from), EndDateTime = DateTime.Parse(to) };

        [Fact]
        public void AccountsAreReadAsLedgers()
        {
            var ledgers = new QBLedgerBl(_configuration).GetAccountDetails();
            Assert.Equal(7, ledgers.Count);
            Assert.Contains(ledgers, l => l.Name == "Cash" && l.Parent == "Bank" && l.ClosingBalance == 95000m);
        }

        [Fact]
        public void TrialBalanceHoldsOnlyEntriesUpToTheOpeningDate()
        {
            // Only accounts with entries up to 31 May 2023 appear, in this order; Cash is a debit
            // and Owner's Capital a credit.
            var rows = new QBLedgerBl(_configuration).GetTrialBalances(new DateTime(2023, 5, 31));
            Assert.Equal(new[] { "Cash", "Office Expenses", "Owner's Capital" }, rows.Select(r => r.AccountName));
            Assert.Equal(95000m, rows[0].DebitAmount);
            Assert.Equal(100000m, rows[2].CreditAmount);
        }

        [Fact]
        public void CustomersUpdatedBefore2015AreLeftOutAndGetTheirBalance()
        {
            var customer = Assert.Single(new QBLedgerBl(_configuration).GetCustomerData(new DateTime(2023, 12, 31)));
            Assert.Equal("Asha Traders", customer.Name);
            Assert.Equal(11800m, customer.OpeningBalance);
        }

        [Fact]
        public void InvoicesAreFilteredByDateAndARangeWithoutDocumentsGivesNone()
        {
            // The static tax list is filled before the invoices are fetched; the invoice below
            // carries two tax entities.
            QuickBookData.TaxEntities = new QBTaxesBl(_configuration).GetTaxRateDetails();
            var sales = new QBSalesBl(_configuration);
            var invoice = Assert.Single(sales.GetSalesInvoices(Range("2023-06-01", "2023-06-10")));
            Assert.Equal(("INV-101", 11800m, 2), (invoice.InvoiceNumber, invoice.TotalAmount, invoice.TaxEntities.Count));
            // A range with no invoices gives an empty list, not an error.
            Assert.Empty(sales.GetSalesInvoices(Range("2020-01-01", "2020-12-31")));
        }

        [Fact]
        public void RejectedTokenGivesTheUnauthorizedMessage()
        {
            _configuration.AccessToken = "expired";
            // A rejected token surfaces as an exception whose message is exactly Unauthorized-401.
            Assert.Equal("Unauthorized-401", Assert.ThrowsAny<Exception>(() => new QBTaxesBl(_configuration).GetTaxRateDetails()).Message);
        }

        [Fact]
        public void SignInGivesATokenThatReadsTheCompany()
        {
            var auth = new QBAuthBl();
            auth.InitQboLocal();
            // With redirects off, the response to the authorization URL keeps its Location header,
            // and the callback query there carries the code.
            using (var http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            {
                var callback = http.GetAsync(auth.GetAuthorizationURL(OidcScopes.Accounting)).Result.Headers.Location;
                Assert.True(auth.ParseQueryParameters(callback.Query));
                // The code is spent, so a second exchange is refused and keeps the tokens.
                string accessToken = auth.GetQboAuthTokens().AccessToken;
                Assert.False(auth.ParseQueryParameters(callback.Query));
                Assert.Equal(accessToken, auth.GetQboAuthTokens().AccessToken);
            }
            var tokens = auth.GetQboAuthTokens();
            _configuration.AccessToken = tokens.AccessToken;
            // The token from the sign-in is accepted and reads the company's two tax rates.
            Assert.Equal(2, new QBTaxesBl(_configuration).GetTaxRateDetails().Count);
        }
    }
}
