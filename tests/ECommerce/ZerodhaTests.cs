using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BusinessEntity;
using JaldeTix;
using JaldeTix.ECommerce.Zerodha;
using Xunit;

using static Tests.Screen;
namespace Tests.ECommerce
{
    /// <summary>A Zerodha contract note from the Zerodha screen to a journal with inventory in Tally.</summary>
    [Collection("LocalDb")]
    public class ZerodhaTests
    {
        [Fact]
        public void ContractNoteBecomesOneJournalWithTheSharesChargesAndNetAmount()
        {
            using (var job = new Job())
            {
                // Zerodha's layout: the note number and trade date, the trades, then the charges and
                // the net amount with their values in the last column; the GST row is misspelt.
                string file = Job.Workbook(Path.Combine(job.Root, "contract-note.xlsx"),
                    new object[] { "CONTRACT NOTE NO: Z" + job.Number },
                    new object[] { "Trade Date:", new DateTime(2024, 4, 5) },
                    new object[] { "Order No.", "Security/Contract Description", "Buy(B) / Sell(S)", "Quantity", "Net Rate per Unit (Rs)", "Net Total (Before Levies) (Rs)" },
                    new object[] { "1001", "INFOSYS LIMITED - EQ / INE009A01021", "B", 10, 1500, -15000 },
                    new object[] { "1002", "TATA STEEL LIMITED - EQ / INE081A01020", "S", 20, 150, 3000 },
                    new object[] { "Brokerage(*)", null, null, null, null, -20 },
                    new object[] { "Securities transaction tax", null, null, null, null, -18 },
                    new object[] { "Central GST  (@9% of Brokerage, SEBI and Transaction Charges)", null, null, null, null, -1.8 },
                    new object[] { "Stat GST  (@9% of Brokerage, SEBI and Transaction Charges)", null, null, null, null, -1.8 },
                    new object[] { "Net amount Receivable by Client / (Payable by Client)", null, null, null, null, -12041.6 });

                var form = job.Click(job.Open<ZerodhaToTallyForm>(), "btnZerodhaGstr1ToTally");
                form.Controls["txtFile"].Text = file;
                ((ComboBox)form.Controls["LedgerName"]).SelectedItem = "Capital";
                ((ComboBox)form.Controls["Zerodha"]).SelectedItem = "HDFC Bank";
                var journalForm = job.Click(form, "btnLoad");
                var journal = Field<List<JournalWithInventoryEntity>>(journalForm, "JournalWithInventoryEntities").Single();

                // The bought shares debited and the sold ones credited, by their names before " - EQ / ";
                // the misspelt GST row is left out, so the journal does not balance.
                Assert.Equal(new[] { "Capital Debit 15000 INFOSYS LIMITED 10", "Capital Credit 3000 TATA STEEL LIMITED 20", "Brokerage Debit 20 0", "Securities Transaction Tax Debit 18 0", "Central GST Debit 1.8 0", "HDFC Bank Credit 12041.6 0" },
                    journal.JournalWithInventoryLedgerEntities.Select(l => $"{l.LedgerName} {l.PostingType} {l.Amount:0.##} {l.InventoryName} {l.InventoryQty:0}".Replace("  ", " ")));
                Assert.Equal(new[] { "LedgerName Capital", "Zerodha HDFC Bank" }, job.UiHelper.GetZerodhaContractNotesFieldMappings(job.Metadata.Company.Guid).Select(m => $"{m.PririRaColumnName} {m.ZerodhaContractNotesColumnName}"));

                // The journal screen flags the difference; the user adds the State GST line and uploads.
                var sheet = Field<Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet>(journalForm, "journalWithInventorySpreadSheet");
                job.Click(journalForm, "btnVerify", false);
                Assert.Equal(new[] { "Sum Of Credit and Debit Amount should be 0." }, job.Messages);
                int last = sheet.ActiveSheet.UsedRange.LastRow + 1;
                foreach (var (column, value) in new[] { (2, "Journal"), (3, "05-Apr-2024"), (4, "Z" + job.Number), (5, "State GST"), (6, "1.8") }) sheet.ActiveSheet.Range[last, column].Value = value;
                job.Click(journalForm, "btnUpload", false);
                Assert.StartsWith("Upload Completed", job.Messages.Last());
                Assert.Contains("Z" + job.Number, Job.Vouchers("Journal"));
            }
        }
    }
}
