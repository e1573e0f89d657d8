using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BusinessEntity.ViewModel;
using JaldeTix.ECommerce.Flipkart;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.WinForms.ListView;
using Xunit;

using static Tests.Screen;
namespace Tests.ECommerce
{
    /// <summary>Flipkart's B2B sales, payment and fees reports from the Flipkart screen to their vouchers in Tally.</summary>
    [Collection("LocalDb")]
    public class FlipkartTests
    {
        /// <summary>Answered without inventory, the same report goes to the sales screen of ledgers alone.</summary>
        [Fact]
        public void B2BReportBecomesSalesVouchers()
        {
            Func<string, string[]> report = n => new[]
            {
                "Event Type,Order ID,Order Item ID,Order Date,Buyer Invoice ID,Buyer Invoice Date,Customer's GSTIN,Customer's Delivery State,SKU,HSN Code,Item Quantity,Taxable Value (Final Invoice Amount -Taxes),SGST Rate (or UTGST as applicable),Igst Rate",
                $"Sale,OD-1,I-1,2024-04-14,A{n},2024-04-15,27AAFCM5678K1Z2,Maharashtra,LED Monitor 24in,8528,2,16000,9,0",
                $"Sale,OD-2,I-2,2024-04-15,B{n},2024-04-16,27AAFCM5678K1Z2,Maharashtra,LED Monitr 24in,8528,1,8000,9,0",
            };
            MarketplaceTests.SalesReport<FlipkartToTallyForm>("btnFlipkartB2BSalesToTally", "Order Item ID", "Inventory does not exists in tally.", report);
            using (var job = new Job())
            {
                string file = Path.Combine(job.Root, "report.csv");
                File.WriteAllLines(file, report(job.Number));
                var questionnaire = job.Click(job.Open<FlipkartToTallyForm>(), "btnFlipkartB2BSalesToTally");
                Find<RadioButton>(questionnaire, "rbNoAccountingWithInventory").Checked = true;
                Job.Answer(questionnaire, file, new Dictionary<string, string> { ["VoucherType"] = "Sales", ["SalesLedger"] = "Sales @ 18%", ["CGST"] = "CGST", ["SGST"] = "SGST", ["IGST"] = "IGST", ["CustomerName"] = "Mehta Electronics" });
                Assert.IsType<JaldeTix.SalesForm>(job.Click(job.Click(questionnaire, "btnNext"), "btnLoad"));
            }
        }

        /// <summary>
        /// A payment report (a title row, its headers, a sub-header row, then one row per order) to
        /// receipts from the Flipkart ledger into HDFC Bank, one a transfer: its two orders make one
        /// receipt; the transfer settled with no amount is flagged. The ledger is offered again.
        /// </summary>
        internal static void PaymentReport<T>(string button) where T : Form
        {
            using (var job = new Job())
            {
                string file = Path.Combine(job.Root, "payment.csv");
                int amount = job.Amount;
                File.WriteAllLines(file, new[] { "Settlement,Orders,Dates,Amounts", "NEFT ID,Order ID,Payment Date,Bank Settlement Value (Rs.) = SUM(J:Q)", "-,-,-,-",
                    $"A{job.Number},OD-1,2024-04-20,{amount}", $"A{job.Number},OD-2,2024-04-20,180", $"B{job.Number},OD-3,2024-04-20,-" });
                var form = job.Click(job.Open<T>(), button);
                Find<TextBox>(form, "txtFlipkartPaymentFile").Text = file;
                Find<SfComboBox>(form, "cbLedgerName").SelectedValue = "Flipkart";
                var settlement = job.Click(form, "btnLoad");
                var bank = Field<MultiColumnComboBox>(settlement, "multiColumnBankNameComboBox");
                bank.SelectedIndex = bank.Items.Cast<LedgerViewModel>().ToList().FindIndex(l => l.Name == "HDFC Bank");
                Assert.Equal("Kindly provide either credit or debit amount.", job.VerifyAndUpload(settlement, "bankOrCashSpreadSheet", "Reference_Number"));
                Assert.Contains($"<LEDGERNAME>Flipkart</LEDGERNAME><ISDEEMEDPOSITIVE>No</ISDEEMEDPOSITIVE><AMOUNT>{amount + 180}.00</AMOUNT>", Regex.Replace(Vouchers("Receipt"), @"\s+<", "<"));
                Assert.Equal("Flipkart", Find<SfComboBox>(job.Click(job.Open<T>(), button), "cbLedgerName").SelectedValue);
            }
        }

        [Fact]
        public void PaymentReportBecomesReceipts() => PaymentReport<FlipkartToTallyForm>("btnFlipkartB2BPaymentToTally");

        /// <summary>
        /// A fees report to journals debiting each fee's ledger and its GST, crediting Flipkart; the
        /// misspelt fee ledger is flagged, corrected by the user and both journals uploaded.
        /// </summary>
        [Fact]
        public void FeesReportBecomesJournals()
        {
            using (var job = new Job())
            {
                string file = Path.Combine(job.Root, "fees.csv");
                int amount = job.Amount;
                File.WriteAllLines(file, new[] { "Date,Invoice Number,Fee Name,Fee Amount (Rs.),SGST/UTGST Amount,CGST Amount,IGST Amount",
                    $"2024-04-20,A{job.Number},Freight Charges,-{amount},-9,-9,0", $"2024-04-21,B{job.Number},Freight Charge,-{amount + 1},0,0,0" });
                var form = job.Click(job.Open<FlipkartToTallyForm>(), "btnFlipkartFeesToTallyJournal");
                Find<TextBox>(form, "txtFlipkartExpenseFile").Text = file;
                foreach (var (box, ledger) in new[] { ("cbExpensePartyLedgerName", "Flipkart"), ("cbIGSTExpenseLedgerName", "IGST"), ("cbSGSTExpenseLedgerName", "SGST"), ("cbCGSTExpenseLedgerName", "CGST") })
                    Find<SfComboBox>(form, box).SelectedValue = ledger;
                Find<SfComboBox>(form, "cbReferenceNumber").SelectedItems.Add("Invoice Number");
                var journal = job.Click(form, "btnLoad");
                var sheet = Field<Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet>(journal, "journalSpreadSheet").ActiveSheet;
                job.Click(journal, "btnVerify", false);
                // Each journal debits the fee and its GST and credits Flipkart with their sum, the invoice its reference.
                Assert.Equal(new[] { "Freight Charges/" + amount, "SGST/9", "CGST/9", $"Flipkart//{amount + 18}/A{job.Number}", "", $"Freight Charge/{amount + 1}", $"Flipkart//{amount + 1}/B{job.Number}" },
                    Enumerable.Range(3, 7).Select(r => string.Join("/", new[] { 5, 6, 7, 10 }.Select(c => sheet.Range[r, c].DisplayText.Replace(".00", ""))).TrimEnd('/')));
                Assert.Equal("Ledger does not exists in tally.", sheet.Range[8, 5].Comment.Text);

                // The user corrects the fee's ledger and uploads.
                sheet.Range[8, 5].Value = "Freight Charges";
                job.Click(journal, "btnUpload", false);
                Assert.All(Field<DataTable>(journal, "ResultDataTable").Rows.Cast<DataRow>().Where(r => r["Ledger_Name"].ToString() != ""), r => Assert.Equal("Uploaded", r["Status"].ToString()));
                var journals = Regex.Replace(Vouchers("Journal"), @"\s+<", "<");
                foreach (int credit in new[] { amount + 18, amount + 1 }) Assert.Contains($"<LEDGERNAME>Flipkart</LEDGERNAME><ISDEEMEDPOSITIVE>No</ISDEEMEDPOSITIVE><AMOUNT>{credit}.00</AMOUNT>", journals);
                Assert.Equal("SGST", Find<SfComboBox>(job.Click(job.Open<FlipkartToTallyForm>(), "btnFlipkartFeesToTallyJournal"), "cbSGSTExpenseLedgerName").SelectedValue);
            }
        }
    }
}
