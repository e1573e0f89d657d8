/*
 * Drives the sales and purchase dashboard forms against the server that
 * Tests.Tally.TallyStandInTests.Import writes to. Each test first imports one sales voucher and
 * one purchase voucher for a random day. It then loads that one day on the form and checks that
 * only the matching voucher type shows in its labels or charts. Both tests also pass hand-written
 * reply XML to the form's private parsing methods through Call. ReadsEveryValue then serializes
 * the parsed reply back to XML and checks that wide ids, fractions and repeated lists come through
 * unchanged.
 */
using System;
using System.Windows.Forms;
using BusinessEntity;
using JaldeTix.Helper;
using JaldeTix.Reports.Purchase;
using JaldeTix.Reports.Sales;
using Syncfusion.Windows.Forms.Chart;
using Utility;
using Xunit;

using static Tests.Screen;

namespace Tests.Gstr
{
    /// <summary>
    /// Each form gets metadata naming port 9000, and its load is expected to find the vouchers
    /// imported just before it.
    /// </summary>
    public class DashboardTests
    {
        /// <summary>A voucher of three keyboards at 250 for the party; sign 1 sells them, -1 buys them.</summary>
        private static string Voucher(DateTime day, string type, string party, string ledger, int sign) =>
            $"<VOUCHER VCHTYPE=\"{type}\" ACTION=\"Create\"><DATE>{day:yyyyMMdd}</DATE><VOUCHERTYPENAME>{type}</VOUCHERTYPENAME>" +
            $"<PARTYLEDGERNAME>{party}</PARTYLEDGERNAME><LEDGERENTRIES.LIST><LEDGERNAME>{party}</LEDGERNAME><AMOUNT>{-sign * 750}</AMOUNT></LEDGERENTRIES.LIST>" +
            $"<LEDGERENTRIES.LIST><LEDGERNAME>{ledger}</LEDGERNAME><AMOUNT>{sign * 750}</AMOUNT></LEDGERENTRIES.LIST>" +
            $"<ALLINVENTORYENTRIES.LIST><STOCKITEMNAME>Wireless Keyboard</STOCKITEMNAME><ACTUALQTY>3 Nos</ACTUALQTY><RATE>250/Nos</RATE><AMOUNT>{sign * 750}</AMOUNT></ALLINVENTORYENTRIES.LIST></VOUCHER>";

        /// <summary>
        /// Reads a long-used company's voucher through the report's own parser and writes it back: ids past 65535,
        /// a half-percent discount, a VAT quantity of 300.5, original goods quantities past 255, a 12.5 rate,
        /// a cost tracking id of 70000, and two bills and two batches on one line all stay.
        /// </summary>
        private static void ReadsEveryValue(Form form)
        {
            // The reply's class is taken from the returned object, so the round trip holds for
            // whatever type the parser builds.
            var reply = Call(form, "ParseTallyReponse",
                "<ENVELOPE><BODY><DATA><TALLYMESSAGE><VOUCHER><DATE>20240401</DATE><ALTERID>70000</ALTERID><MASTERID>70001</MASTERID>" +
                "<LEDGERENTRIES.LIST><ORIGINVGOODSQTY>300.25</ORIGINVGOODSQTY><BILLALLOCATIONS.LIST><NAME>INV-1</NAME></BILLALLOCATIONS.LIST><BILLALLOCATIONS.LIST><NAME>INV-2</NAME></BILLALLOCATIONS.LIST></LEDGERENTRIES.LIST>" +
                "<ALLINVENTORYENTRIES.LIST><STOCKITEMNAME>Wireless Keyboard</STOCKITEMNAME><DISCOUNT>0.5</DISCOUNT><ORIGINVGOODSQTY>300.5</ORIGINVGOODSQTY><TEMPRATE>12.5</TEMPRATE><AMOUNT>750</AMOUNT>" +
                "<BATCHALLOCATIONS.LIST><BATCHNAME>B1</BATCHNAME><COSTTRACKID>70000</COSTTRACKID></BATCHALLOCATIONS.LIST><BATCHALLOCATIONS.LIST><BATCHNAME>B2</BATCHNAME></BATCHALLOCATIONS.LIST>" +
                "<ACCOUNTINGALLOCATIONS.LIST><VATITEMQTY>300.5</VATITEMQTY><ORIGINVGOODSQTY>300.75</ORIGINVGOODSQTY></ACCOUNTINGALLOCATIONS.LIST></ALLINVENTORYENTRIES.LIST></VOUCHER></TALLYMESSAGE></DATA></BODY></ENVELOPE>");
            var written = new System.IO.StringWriter();
            // Serializing the parsed object back out tests the read and the write together. A
            // value that overflows or loses its fraction fails its Contains, for example 70000
            // kept in 16 bits comes out as 4464 and 0.5 as an integer comes out as 0.
            new System.Xml.Serialization.XmlSerializer(reply.GetType()).Serialize(written, reply);
            // The match is on exact text, so 12.5 written as 12.50 also fails.
            foreach (var kept in new[] { "<ALTERID>70000</ALTERID>", "<MASTERID>70001</MASTERID>", "<DISCOUNT>0.5</DISCOUNT>", "<VATITEMQTY>300.5</VATITEMQTY>",
                "<NAME>INV-1</NAME>", "<NAME>INV-2</NAME>", "<BATCHNAME>B1</BATCHNAME>", "<BATCHNAME>B2</BATCHNAME>", "<TEMPRATE>12.5</TEMPRATE>",
                "<COSTTRACKID>70000</COSTTRACKID>", "<ORIGINVGOODSQTY>300.25</ORIGINVGOODSQTY>", "<ORIGINVGOODSQTY>300.5</ORIGINVGOODSQTY>", "<ORIGINVGOODSQTY>300.75</ORIGINVGOODSQTY>" })
                Assert.Contains(kept, written.ToString());
        }

        [Fact]
        public void SalesDashboardTotalsTheStandInsSalesVouchers()
        {
            // A day of its own, so vouchers that other runs left in the stand-in fall outside the range.
            var day = new DateTime(2000, 1, 1).AddDays(new Random().Next(7300));
            // The reply's <CREATED>1</CREATED> confirms the voucher exists before the form queries
            // for it.
            Assert.Contains("<CREATED>1</CREATED>", Tests.Tally.TallyStandInTests.Import(Voucher(day, "Sales", "Mehta Electronics", "Sales @ 18%", 1)));
            // A purchase on the same day is no sale and stays out of the sales totals.
            Assert.Contains("<CREATED>1</CREATED>", Tests.Tally.TallyStandInTests.Import(Voucher(day, "Purchase", "Sharma Suppliers", "Purchase @ 18%", -1)));

            var metadata = new EntityMetadata(new CompanyMaster { CompanyName = "Sample Traders Pvt Ltd" }) { TallyServerPort = "9000" };
            using (var form = new SalesInventoryReportForm(metadata, new UIHelper(new FileUtility(), metadata)))
            {
                // The form is shown before the pickers are set and the button clicked;
                // PerformClick raises Click only on a button that can be selected.
                form.Show();
                // From and to are the same day, so only this run's two vouchers fall in range.
                Find<DateTimePicker>(form, "dtpFromDate").Value = day;
                Find<DateTimePicker>(form, "dtpToDate").Value = day;
                Find<Button>(form, "btnLoad").PerformClick();
                // One sale of 3 at 250 gives 3 × 250 = 750, shown with two decimals; the purchase
                // on the same day adds nothing.
                Assert.Equal("750.00", Find<Label>(form, "lblTotalSalesAmount").Text);
                Assert.Equal("3", Find<Label>(form, "lblTotalUnitsSold").Text);
                // Runs on both dashboards, so each form's parser must keep every value.
                ReadsEveryValue(form);
            }
        }
    

        [Fact]
        public void PurchaseDashboardTotalsTheStandInsPurchaseVouchers()
        {
            // Next(7300) picks one of 7300 days after the base day, which makes a clash with an
            // earlier run's day unlikely but not impossible.
            var day = new DateTime(2000, 1, 1).AddDays(new Random().Next(7300));
            Assert.Contains("<CREATED>1</CREATED>", Tests.Tally.TallyStandInTests.Import(Voucher(day, "Purchase", "Sharma Suppliers", "Purchase @ 18%", -1)));
            Assert.Contains("<CREATED>1</CREATED>", Tests.Tally.TallyStandInTests.Import(Voucher(day, "Sales", "Mehta Electronics", "Sales @ 18%", 1)));

            var metadata = new EntityMetadata(new CompanyMaster { CompanyName = "Sample Traders Pvt Ltd" }) { TallyServerPort = "9000" };
            using (var form = new PurchaseInventoryReportForm(metadata, new UIHelper(new FileUtility(), metadata)))
            {
                form.Show();
                Find<DateTimePicker>(form, "dtpFromDate").Value = day;
                Find<DateTimePicker>(form, "dtpToDate").Value = day;
                Find<Button>(form, "btnLoad").PerformClick();
                // The point label is the item name cut to ten characters with the quantity in
                // brackets: "Wireless Keyboard" becomes "Wireless K", and 3 units give "Wireless K
                // (3)".
                Assert.Equal("Wireless K (3)", Find<ChartControl>(form, "purchaseInventoryUnitChart").Series[0].Styles[0].Text);
                // Contains rather than Equal, so formatting around 750 does not matter.
                Assert.Contains("750", Find<ChartControl>(form, "purchaseInventoryAmountChart").Series[0].Styles[0].Text);

                // Tally's own export: a quantity with no unit, and a ledger line with a fractional GST rate.
                var reports = (System.Collections.Generic.List<BusinessEntity.Reports.Purchase.PurchaseInventoryReport>)Call(form, "GetPurchaseInventoryReports",
                    "<ENVELOPE><BODY><DATA><TALLYMESSAGE><VOUCHER><LEDGERENTRIES.LIST><LEDGERNAME>Input IGST</LEDGERNAME><GSTTAXRATE>2.5</GSTTAXRATE><AMOUNT>-12.5</AMOUNT></LEDGERENTRIES.LIST>" +
                    "<ALLINVENTORYENTRIES.LIST><STOCKITEMNAME>Wireless Keyboard</STOCKITEMNAME><ACTUALQTY>100</ACTUALQTY><RATE>5</RATE><AMOUNT>-500</AMOUNT></ALLINVENTORYENTRIES.LIST></VOUCHER></TALLYMESSAGE></DATA></BODY></ENVELOPE>");
                // ACTUALQTY 100 without a unit and RATE 5 without "/unit" must still give plain
                // numbers, with the IGST line at 2.5 beside the item.
                Assert.Equal(100m, reports[0].Quantity);
                Assert.Equal(5m, reports[0].Rate);
                // The same round trip as on the sales form.
                ReadsEveryValue(form);
            }
        }
    }
}
