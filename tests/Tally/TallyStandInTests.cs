using System;
using System.Linq;
using DataLayer;
using TallyServiceLayer;
using Xunit;

namespace Tests.Tally
{
    public class TallyStandInTests
    {
        private const string Company = "Sample Traders Pvt Ltd";

        public TallyStandInTests()
        {
            // The port and platform are static state on BaseDL; xUnit builds a new instance for
            // each test, so every test sets them here before its first query.
            BaseDL.PortNumber = "9000";
            BaseDL.Platform = "64";
        }

        /// <summary>
        /// Wraps one TALLYMESSAGE in an Import Data envelope for the All Masters report, with
        /// Company as the current company, sends it to port 9000 and returns the raw reply; the
        /// message goes in unescaped, so it must be well-formed XML.
        /// </summary>
        internal static string Import(string message) =>
            new BaseService("http://localhost", "9000").SendRequest(
                "<ENVELOPE><HEADER><TALLYREQUEST>Import Data</TALLYREQUEST></HEADER><BODY><IMPORTDATA><REQUESTDESC>" +
                $"<REPORTNAME>All Masters</REPORTNAME><STATICVARIABLES><SVCURRENTCOMPANY>{Company}</SVCURRENTCOMPANY>" +
                $"</STATICVARIABLES></REQUESTDESC><REQUESTDATA><TALLYMESSAGE>{message}</TALLYMESSAGE></REQUESTDATA></IMPORTDATA></BODY></ENVELOPE>");

        [Fact]
        public void QueriesReadTheSampleCompany()
        {
            Assert.Contains(new CompanyDL().GetAllCompanies(), c => c.CompanyName == Company);
            Assert.Contains(new LedgerDL().GetAllTaxesLedgers(), l => l.Name == "CGST");
            var party = new LedgerDL().GetSalesLedgerForPartyName().Single(l => l.Name == "Mehta Electronics");
            Assert.Equal("27AAFCM5678K1Z2", party.PartyGSTIN);
            Assert.Equal("Mehta Electronics", new LedgerDL().GetSalesPartyNameLedgersWithAliasName()["Mehta"]);
            Assert.Contains(new InventoryDL().GetAllInventories(), s => s.Name == "LED Monitor 24in" && s.BaseUnits == "Nos");
            Assert.Contains("GST Sales", new VoucherTypeDL().GetAllSalesChildVouchers());
            Assert.Contains(new GodownDL().GetAllGodowns(), g => g.Name == "Main Location");
            Assert.Contains(new CostCentreDL().GetAllCostCentres(), c => c.Name == "Head Office");
            Assert.Contains(new GstRegistrationDL().GetAllGstRegisterationDetails(), g => g.Name == "Maharashtra Registration");
        }

        [Fact]
        public void PostedLedgerIsCreatedAndReadBackAndVoucherWithUnknownLedgerFails()
        {
            var name = "Party " + Guid.NewGuid().ToString("N").Substring(0, 8);
            var answer = Import($"<LEDGER NAME=\"{name}\" ACTION=\"Create\"><NAME>{name}</NAME><PARENT>Sundry Debtors</PARENT></LEDGER>");
            Assert.Contains("<CREATED>1</CREATED>", answer);
            Assert.Contains(new LedgerDL().GetAllLedgers(), l => l.Name == name);

            string Voucher(string party) =>
                "<VOUCHER VCHTYPE=\"Sales\" ACTION=\"Create\"><DATE>20240415</DATE><VOUCHERTYPENAME>Sales</VOUCHERTYPENAME>" +
                $"<PARTYLEDGERNAME>{party}</PARTYLEDGERNAME><LEDGERENTRIES.LIST><LEDGERNAME>{party}</LEDGERNAME><AMOUNT>-100</AMOUNT></LEDGERENTRIES.LIST>" +
                "<LEDGERENTRIES.LIST><LEDGERNAME>Sales @ 18%</LEDGERNAME><AMOUNT>100</AMOUNT></LEDGERENTRIES.LIST></VOUCHER>";
            Assert.Contains("<CREATED>1</CREATED>", Import(Voucher(name)));
            var failed = Import(Voucher("No Such Party"));
            Assert.Contains("<ERRORS>1</ERRORS>", failed);
            Assert.Contains("<LINEERROR>", failed);
        }
    }
}
