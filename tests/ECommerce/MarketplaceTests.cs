/*
 * Runs each marketplace's sales or returns report end to end through the desktop screens. A
 * two-row CSV in the marketplace's own column layout is written into the job's folder. The
 * marketplace screen's button then opens a questionnaire, which is answered, and its outside-state
 * rows are edited by reflection. The mapping step picks a narration column, and the resulting
 * voucher sheet is verified and uploaded. Row B's misspelt item name is what verification flags,
 * so only row A's voucher may reach Tally. SalesReport then reopens the questionnaire to prove the
 * edited ledger and chosen narration were kept, and it returns the voucher XML so single tests can
 * check amounts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using JaldeTix.ECommerce.Amazon;
using JaldeTix.ECommerce.Flipkart;
using JaldeTix.ECommerce.Jio;
using JaldeTix.ECommerce.Meesho;
using JaldeTix.ECommerce.Shopify;
using Syncfusion.WinForms.ListView;
using Xunit;

using static Tests.Screen;
namespace Tests.ECommerce
{
    /// <summary>
    /// Each marketplace's jobs from its screen on the main window to the Tally stand-in: a small
    /// report in the marketplace's layout through questionnaire and field mapping to the voucher
    /// screen, one row with a harmless mistake flagged, the rest uploaded.
    /// </summary>
    [Collection("LocalDb")]
    public class MarketplaceTests
    {
        /// <summary>
        /// Shared by every test. SalesReport copies it before overriding VoucherType, so this
        /// static dictionary is never changed between tests.
        /// </summary>
        private static readonly Dictionary<string, string> Answers = new Dictionary<string, string>
        {
            ["VoucherType"] = "Sales", ["SalesLedger"] = "Sales @ 18%", ["CGST"] = "CGST", ["SGST"] = "SGST", ["IGST"] = "IGST", ["CustomerName"] = "Mehta Electronics",
        };

        /// <summary>
        /// A sales report from the marketplace screen's button through questionnaire and mapping
        /// (the narration picked by hand) to sales vouchers; row A reaches Tally, row B is flagged.
        /// The next opening offers the saved mapping again. Gives the vouchers of that type in Tally.
        /// </summary>
        internal static string SalesReport<T>(string button, string narration, string flag, Func<string, string[]> report, bool isReturn = false) where T : Form
        {
            // Returns are asked for as Credit Note vouchers, and sales as Sales. The copy keeps
            // the shared answers untouched for the next test.
            var answers = new Dictionary<string, string>(Answers) { ["VoucherType"] = isReturn ? "Credit Note" : "Sales" };
            // The job supplies a working folder (Root) and a run number. Embedding the number in
            // the invoice numbers as A{n} and B{n} lets the asserts match only this run's vouchers
            // among all vouchers of that type.
            using (var job = new Job())
            {
                string file = Path.Combine(job.Root, "report.csv");
                // The report builder is called with the job's number, so its rows carry A{n} and
                // B{n} as invoice or order numbers.
                File.WriteAllLines(file, report(job.Number));
                var screen = job.Open<T>();
                var questionnaire = job.Click(screen, button);
                Job.Answer(questionnaire, file, answers);
                // Percent-wise, the rows for outside the state take their own sales ledger; the next opening keeps it.
                foreach (var row in OutsideStateRows(questionnaire)) row.GetType().GetProperty("SalesLedger").SetValue(row, "Interstate Sales @ 18%");
                // btnNext moves to the mapping form. The narration has to be selected there before
                // btnLoad builds the voucher sheet from the mapping.
                var mapping = job.Click(questionnaire, "btnNext");
                // The column picked differs by layout: Remarks for the Amazon B2B header, Order
                // Item ID for Flipkart, Id for Shopify, and so on.
                Find<SfComboBox>(mapping, "cbNarration").SelectedItems.Add(narration);
                var sales = job.Click(mapping, "btnLoad");
                if (isReturn)
                {
                    // The user picks the nature of the returns on the sheet.
                    var sheet = Field<Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet>(sales, "creditNotesWithInventorySpreadSheet").ActiveSheet;
                    // Row 2 holds the field names and data starts at row 3. Single throws, failing
                    // the test, if Nature_of_Return is missing or appears twice.
                    int column = Enumerable.Range(1, sheet.UsedRange.LastColumn).Single(c => sheet.Range[2, c].DisplayText == "Nature_of_Return");
                    // The range covers rows 3 through LastRow. With the two returns, LastRow is 4,
                    // so Range(3, 2) gives rows 3 and 4.
                    foreach (int row in Enumerable.Range(3, sheet.UsedRange.LastRow - 2)) sheet.Range[row, column].Value = "01-Sales Return";
                }
                // VerifyAndUpload returns the flag raised on the bad row, which must match the
                // expected message. The credit-note sheet also gets its CN_Number column name.
                Assert.Equal(flag, isReturn ? job.VerifyAndUpload(sales, "creditNotesWithInventorySpreadSheet", "CN_Number") : job.VerifyAndUpload(sales, "salesWithInventorySpreadSheet"));
                // Vouchers gives the text of every voucher of that type. A{n} must be there, and
                // the flagged B{n} must not.
                var vouchers = Vouchers(isReturn ? "Credit Note" : "Sales");
                Assert.Contains("A" + job.Number, vouchers);
                Assert.DoesNotContain("B" + job.Number, vouchers);

                // Opening the questionnaire again from the same screen checks what was saved.
                // Distinct collapses the outside-state rows' ledgers to one value, which must be
                // the interstate ledger set earlier.
                questionnaire = job.Click(screen, button);
                Assert.Equal(new object[] { "Interstate Sales @ 18%" }, OutsideStateRows(questionnaire).Select(r => r.GetType().GetProperty("SalesLedger").GetValue(r)).Distinct());
                Job.Answer(questionnaire, file, answers);
                // After answering again, the mapping's narration selection must hold exactly the
                // one column picked on the first pass.
                Assert.Equal(new object[] { narration }, Find<SfComboBox>(job.Click(questionnaire, "btnNext"), "cbNarration").SelectedItems);
                // The XML text of all vouchers of the type is returned, so callers can cut out a
                // single voucher with a regex.
                return vouchers;
            }
        }

        /// <summary>The questionnaire's settings rows for outside the company's state.</summary>
        private static IEnumerable<object> OutsideStateRows(Form questionnaire) => questionnaire.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
            .Select(f => f.GetValue(questionnaire)).OfType<System.Collections.IList>().SelectMany(l => l.Cast<object>())
            .Where(r => r.GetType().GetProperty("SalesLedger") != null && "Outside State".Equals(r.GetType().GetProperty("StateName")?.GetValue(r)));

        /// <summary>
        /// Amazon's layout gives tax rates as fractions (0.09) and carries the buyer's GSTIN,
        /// whereas the Flipkart rows give 9.
        /// </summary>
        [Fact]
        public void AmazonB2BReportBecomesSalesVouchers() => SalesReport<AmazonToTallyForm>("btnAmazonB2BSalesToTally", "Remarks", "Inventory does not exists in tally.", n => new[]
        {
            "Transaction Type,Invoice Number,Invoice Date,Order Id,Order Date,Buyer Name,Customer Bill To Gstid,Ship To State,Sku,Hsn/sac,Quantity,Tax Exclusive Gross,Sgst Rate,Igst Rate,Remarks",
            $"Shipment,A{n},2024-04-15,O-1,2024-04-14,Mehta Electronics,27AAFCM5678K1Z2,Maharashtra,LED Monitor 24in,8528,2,16000,0.09,0,first",
            $"Shipment,B{n},2024-04-16,O-2,2024-04-15,Mehta Electronics,27AAFCM5678K1Z2,Maharashtra,LED Monitr 24in,8528,1,8000,0.09,0,typo",
        });

        /// <summary>
        /// A B2C report leaves Customer's GSTIN empty. Quantity 2 at a taxable 16,000 is the good
        /// row.
        /// </summary>
        [Fact]
        public void FlipkartB2CReportBecomesSalesVouchers() => SalesReport<FlipkartToTallyForm>("btnFlipkartB2CSalesToTally", "Order Item ID", "Inventory does not exists in tally.", n => new[]
        {
            "Event Type,Order ID,Order Item ID,Order Date,Buyer Invoice ID,Buyer Invoice Date,Customer's GSTIN,Customer's Delivery State,SKU,HSN Code,Item Quantity,Taxable Value (Final Invoice Amount -Taxes),SGST Rate (or UTGST as applicable),Igst Rate",
            $"Sale,OD-1,I-1,2024-04-14,A{n},2024-04-15,,Maharashtra,LED Monitor 24in,8528,2,16000,9,0",
            $"Sale,OD-2,I-2,2024-04-15,B{n},2024-04-16,,Maharashtra,LED Monitr 24in,8528,1,8000,9,0",
        });

        /// <summary>
        /// Same layout as the B2C sales report, but with Return events of one unit each. The true
        /// argument makes the run produce credit notes.
        /// </summary>
        [Fact]
        public void FlipkartB2CReturnsBecomeCreditNotes() => SalesReport<FlipkartToTallyForm>("btnFlipkartB2CSalesReturnToTally", "Order Item ID", "Inventory does not exists in tally.", n => new[]
        {
            "Event Type,Order ID,Order Item ID,Order Date,Buyer Invoice ID,Buyer Invoice Date,Customer's GSTIN,Customer's Delivery State,SKU,HSN Code,Item Quantity,Taxable Value (Final Invoice Amount -Taxes),SGST Rate (or UTGST as applicable),Igst Rate",
            $"Return,OD-1,I-1,2024-04-14,A{n},2024-04-15,,Maharashtra,LED Monitor 24in,8528,1,8000,9,0",
            $"Return,OD-2,I-2,2024-04-15,B{n},2024-04-16,,Maharashtra,LED Monitr 24in,8528,1,8000,9,0",
        }, true);

        /// <summary>Return A has two lines of 8,000 each; their 9% CGST adds up to 1,440 on the note.</summary>
        [Fact]
        public void FlipkartB2BReturnsBecomeCreditNotes()
        {
            // Set from inside the report lambda by the assignment in the first row, so after
            // SalesReport returns it holds the job's number for the regex.
            string number = null;
            string vouchers = SalesReport<FlipkartToTallyForm>("btnFlipkartB2BSalesReturnToTally", "Order Item ID", "Inventory does not exists in tally.", n => new[]
            {
                "Event Type,Order ID,Order Item ID,Order Date,Buyer Invoice ID,Buyer Invoice Date,Customer's GSTIN,Customer's Delivery State,SKU,HSN Code,Item Quantity,Taxable Value (Final Invoice Amount -Taxes),SGST Rate (or UTGST as applicable),Igst Rate",
                $"Return,OD-1,I-1,2024-04-14,A{number = n},2024-04-15,27AAFCM5678K1Z2,Maharashtra,LED Monitor 24in,8528,1,8000,9,0",
                $"Return,OD-1,I-3,2024-04-14,A{n},2024-04-15,27AAFCM5678K1Z2,Maharashtra,LED Monitor 24in,8528,1,8000,9,0",
                $"Return,OD-2,I-2,2024-04-15,B{n},2024-04-16,27AAFCM5678K1Z2,Maharashtra,LED Monitr 24in,8528,1,8000,9,0",
            }, true);
            // Whitespace runs before each tag are removed so adjacent tags join whatever the XML's
            // indentation. The lazy match then stops at the first closing VOUCHER tag after A's
            // number, confining the search to that credit note.
            Assert.Contains("<LEDGERNAME>CGST</LEDGERNAME><ISDEEMEDPOSITIVE>Yes</ISDEEMEDPOSITIVE><AMOUNT>-1440.00</AMOUNT>", Regex.Match(Regex.Replace(vouchers, @"\s+<", "<"), $"<VOUCHERNUMBER>A{number}</VOUCHERNUMBER>.*?</VOUCHER>").Value);
        }

        /// <summary>
        /// Jio's layout puts the invoice number first and has no event-type column.
        /// </summary>
        [Fact]
        public void JioReportBecomesSalesVouchers() => SalesReport<JioMartToTallyForm>("btnJioMartSalesToTally", "Order Id", "Inventory does not exists in tally.", n => new[]
        {
            "Invoice Number,Invoice Date,Order Id,Buyer Name,Customer's Delivery State,Product Title/Description,HSN Code,Item Quantity,Taxable Value,SGST Rate (or UTGST as applicable),IGST Rate",
            $"A{n},2024-04-15,J-1,Mehta Electronics,Maharashtra,LED Monitor 24in,8528,2,16000,9,0",
            $"B{n},2024-04-16,J-2,Mehta Electronics,Maharashtra,LED Monitr 24in,8528,1,8000,9,0",
        });

        /// <summary>
        /// Meesho gives one combined gst_rate of 18 rather than separate SGST and IGST rates. The
        /// supply, reseller and customer states are all the same.
        /// </summary>
        [Fact]
        public void MeeshoReportBecomesSalesVouchers() => SalesReport<MeeshoToTallyForm>("btnMeeshoB2CSalesToTally", "product_name", "Inventory does not exists in tally.", n => new[]
        {
            "order_status,sub_order_num,order_date,product_name,hsn_code,quantity,total_taxable_sale_value,gst_rate,state,reseller_state,end_customer_state_new",
            $"Delivered,A{n},2024-04-15,LED Monitor 24in,8528,2,16000,18,Maharashtra,Maharashtra,Maharashtra",
            $"Shipped,B{n},2024-04-16,LED Monitr 24in,8528,1,8000,18,Maharashtra,Maharashtra,Maharashtra",
        });

        /// <summary>
        /// Meesho returns use the sales layout with order_status Return and one unit per row.
        /// </summary>
        [Fact]
        public void MeeshoReturnsBecomeCreditNotes() => SalesReport<MeeshoToTallyForm>("btnMeeshoB2CSalesReturnToTally", "product_name", "Inventory does not exists in tally.", n => new[]
        {
            "order_status,sub_order_num,order_date,product_name,hsn_code,quantity,total_taxable_sale_value,gst_rate,state,reseller_state,end_customer_state_new",
            $"Return,A{n},2024-04-15,LED Monitor 24in,8528,1,8000,18,Maharashtra,Maharashtra,Maharashtra",
            $"Return,B{n},2024-04-16,LED Monitr 24in,8528,1,8000,18,Maharashtra,Maharashtra,Maharashtra",
        }, true);

        /// <summary>The Meesho screen lets in a user with the Meesho right, as the main window does.</summary>
        [Fact]
        public void MeeshoScreenTakesTheMeeshoRight()
        {
            // No report is loaded; this only checks which form the button opens.
            using (var job = new Job())
            {
                var screen = job.Open<MeeshoToTallyForm>();
                // Removing the SHOPIFY_TO_TALLY right from the screen's authorization result and
                // still getting the Meesho questionnaire shows the button does not hinge on that
                // right.
                Field<BusinessEntity.UserAuthorizationResult>(screen, "UserAuthorizationResult").AccessList.Remove("SHOPIFY_TO_TALLY");
                Assert.IsType<JaldeTix.ECommerce.Meesho.B2C.MeeshoB2CIntegrationQuestionnaireForm>(job.Click(screen, "btnMeeshoB2CSalesToTally"));
            }
        }

        /// <summary>The orders export has no line amount: two monitors at 8,000 make 16,000, with 9% CGST and 9% SGST on it.</summary>
        [Fact]
        public void ShopifyReportBecomesSalesVouchers()
        {
            // Captured inside the lambda in the same way as in the Flipkart B2B returns test, for
            // matching voucher A afterwards.
            string number = null;
            string vouchers = SalesReport<ShopifyToTallyForm>("btnShopifyB2CSalesToTally", "Id", "Inventory does not exists in tally.", n => new[]
            {
                "Name,Id,Created at,Billing Name,Shipping Province Name,Lineitem name,Lineitem quantity,Lineitem price,Tax 1 Name",
                $"A{number = n},S-1,2024-04-15,Mehta Electronics,Maharashtra,LED Monitor 24in,2,8000,CGST 9%",
                $"B{n},S-2,2024-04-16,Mehta Electronics,Maharashtra,LED Monitr 24in,1,8000,CGST 9%",
            });
            // The regex cuts voucher A's XML out of all sales vouchers after joining tags, so the
            // contiguous-tag asserts below can match.
            string voucher = Regex.Match(Regex.Replace(vouchers, @"\s+<", "<"), $"<VOUCHERNUMBER>A{number}</VOUCHERNUMBER>.*?</VOUCHER>").Value;
            // Party total: 16,000 + 1,440 + 1,440 = 18,880, entered as -18880.00. Each negative
            // amount must pair with ISDEEMEDPOSITIVE Yes, and each positive one with No.
            foreach (var (ledger, amount) in new[] { ("Mehta Electronics", "-18880.00"), ("Sales @ 18%", "16000.00"), ("CGST", "1440.00"), ("SGST", "1440.00") })
                Assert.Contains($"<LEDGERNAME>{ledger}</LEDGERNAME><ISDEEMEDPOSITIVE>{(amount.StartsWith("-") ? "Yes" : "No")}</ISDEEMEDPOSITIVE><AMOUNT>{amount}</AMOUNT>", voucher);
            // The inventory line must keep the export's unit price per Nos and the worked line
            // amount of 16,000.
            Assert.Contains("<STOCKITEMNAME>LED Monitor 24in</STOCKITEMNAME><RATE>8000.00/Nos</RATE><AMOUNT>16000.00</AMOUNT>", voucher);
        }

        /// <summary>
        /// Shopify returns use the orders layout with one unit per row and produce credit notes.
        /// </summary>
        [Fact]
        public void ShopifyReturnsBecomeCreditNotes() => SalesReport<ShopifyToTallyForm>("btnShopifyB2CSalesReturnToTally", "Id", "Inventory does not exists in tally.", n => new[]
        {
            "Name,Id,Created at,Billing Name,Shipping Province Name,Lineitem name,Lineitem quantity,Lineitem price,Tax 1 Name",
            $"A{n},S-1,2024-04-15,Mehta Electronics,Maharashtra,LED Monitor 24in,1,8000,CGST 9%",
            $"B{n},S-2,2024-04-16,Mehta Electronics,Maharashtra,LED Monitr 24in,1,8000,CGST 9%",
        }, true);
    }
}
