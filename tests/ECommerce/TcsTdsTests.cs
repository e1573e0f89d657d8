using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using JaldeTix.ECommerce.Amazon;
using JaldeTix.ECommerce.Flipkart;
using JaldeTix.ECommerce.Jio;
using Syncfusion.WinForms.ListView;
using Xunit;

using static Tests.Screen;
namespace Tests.ECommerce
{
    /// <summary>The marketplaces' TCS/TDS reports from their screens to journals in Tally.</summary>
    [Collection("LocalDb")]
    public class TcsTdsTests
    {
        [Fact]
        public void FlipkartTcsTdsReportBecomesJournals() => Journals<FlipkartToTallyForm>("btnFlipkartTcsTdsToTallyJournal", "Flipkart");

        [Fact]
        public void AmazonTcsTdsReportBecomesJournals() => Journals<AmazonToTallyForm>("btnAmazonTcsTdsToTallyJournal", "Amazon");

        [Fact]
        public void JioTcsTdsReportBecomesJournals() => Journals<JioMartToTallyForm>("btnJioMartTCSToTallyJournal", "Jio");

        /// <summary>
        /// The marketplace's TCS/TDS report from its screen's button to journals; the ledgers chosen
        /// are offered again on the next opening.
        /// </summary>
        private static void Journals<T>(string button, string marketplace) where T : Form
        {
            using (var job = new Job())
            {
                string file = Path.Combine(job.Root, "tcs.csv");
                File.WriteAllLines(file, new[] { "Invoice Number,Invoice Date,TCS Amount,TDS Amount", $"A{job.Number},2024-04-15,20,", $"B{job.Number},2024-04-16,10,5" });
                var screen = job.Open<T>();
                var form = job.Click(screen, button);
                form.Controls["txtFile"].Text = file;
                // The TDS ledger is misspelt: the journal with TDS is flagged.
                foreach (var (box, ledger) in new[] { ("TCSLedger", "TCS Receivable"), ("TDSLedger", "TDS Recievable"), (marketplace + "Ledger", marketplace) }) form.Controls[box].Text = ledger;
                var journal = job.Click(form, "btnLoad");
                var sheet = Field<Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet>(journal, "journalSpreadSheet").ActiveSheet;
                job.Click(journal, "btnVerify", false);
                // Each journal debits the TCS and TDS ledgers and credits the marketplace with their sum.
                Assert.Equal(new[] { "TCS Receivable/20.00/", marketplace + "//20.00", "//", "TCS Receivable/10.00/", "TDS Recievable/5.00/", marketplace + "//15.00" },
                    Enumerable.Range(3, 6).Select(r => $"{sheet.Range[r, 5].DisplayText}/{sheet.Range[r, 6].DisplayText}/{sheet.Range[r, 7].DisplayText}"));
                Assert.Equal("Ledger does not exists in tally.", sheet.Range[7, 5].Comment.Text);

                // The user corrects the ledger name and uploads.
                sheet.Range[7, 5].Value = "TDS Receivable";
                job.Click(journal, "btnUpload", false);
                Assert.All(Field<DataTable>(journal, "ResultDataTable").Rows.Cast<DataRow>().Where(r => r["Voucher_Number"].ToString() != ""), r => Assert.Equal("Uploaded", r["Status"].ToString()));
                var vouchers = Vouchers("Journal");
                Assert.Contains("A" + job.Number, vouchers);
                Assert.Contains("B" + job.Number, vouchers);

                form = job.Click(screen, button);
                Assert.Equal(new[] { "TCS Receivable", marketplace }, new[] { "TCSLedger", marketplace + "Ledger" }.Select(b => Find<SfComboBox>(form, b).SelectedItem));
            }
        }
    }
}
