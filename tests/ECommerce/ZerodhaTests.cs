/*
 * Drives the Zerodha screen end to end against Tally: each test writes a Zerodha workbook into the
 * job's folder, opens the screen through Job, clicks through to a journal screen, verifies and
 * uploads, then reads the journals back. The contract note test inspects the loaded journal entity
 * and the saved field mappings directly. The tax P&L and funds ledger tests share Journals, which
 * needs exactly one flagged ledger cell, corrects it, uploads, and reopens the screen to check the
 * first ledger is offered again. The message box texts gathered by Job's timer are read in the
 * order they appeared.
 */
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
                string file = Workbook(Path.Combine(job.Root, "contract-note.xlsx"), "Sheet1",
                    new object[] { "CONTRACT NOTE NO: Z" + job.Number },
                    new object[] { "Trade Date:", new DateTime(2024, 4, 15) },
                    new object[] { "Order No.", "Security/Contract Description", "Buy(B) / Sell(S)", "Quantity", "Net Rate per Unit (Rs)", "Net Total (Before Levies) (Rs)" },
                    new object[] { "1001", "INFOSYS LIMITED - EQ / INE009A01021", "B", 10, 1500, -15000 },
                    new object[] { "1002", "TATA STEEL LIMITED - EQ / INE081A01020", "S", 20, 150, 3000 },
                    new object[] { "Brokerage(*)", null, null, null, null, -20 },
                    new object[] { "Securities transaction tax", null, null, null, null, -18 },
                    new object[] { "Central GST  (@9% of Brokerage, SEBI and Transaction Charges)", null, null, null, null, -1.8 },
                    new object[] { "Stat GST  (@9% of Brokerage, SEBI and Transaction Charges)", null, null, null, null, -1.8 },
                    new object[] { "Net amount Receivable by Client / (Payable by Client)", null, null, null, null, -12041.6 });

                // Click fails here with the collected messages if the button opens no new screen.
                var form = job.Click(job.Open<ZerodhaToTallyForm>(), "btnZerodhaGstr1ToTally");
                form.Controls["txtFile"].Text = file;
                ((ComboBox)form.Controls["LedgerName"]).SelectedItem = "Capital";
                ((ComboBox)form.Controls["Zerodha"]).SelectedItem = "HDFC Bank";
                // Loading reads the workbook and the two combo picks, and opens the journal
                // screen.
                var journalForm = job.Click(form, "btnLoad");
                // Single fails unless the whole contract note yields exactly one journal.
                var journal = Field<List<JournalWithInventoryEntity>>(journalForm, "JournalWithInventoryEntities").Single();

                // The bought shares debited and the sold ones credited, by their names before " - EQ / ";
                // the misspelt GST row is left out, so the journal does not balance.
                Assert.Equal(new[] { "Capital Debit 15000 INFOSYS LIMITED 10", "Capital Credit 3000 TATA STEEL LIMITED 20", "Brokerage Debit 20 0", "Securities Transaction Tax Debit 18 0", "Central GST Debit 1.8 0", "HDFC Bank Credit 12041.6 0" },
                    journal.JournalWithInventoryLedgerEntities.Select(l => $"{l.LedgerName} {l.PostingType} {l.Amount:0.##} {l.InventoryName} {l.InventoryQty:0}".Replace("  ", " ")));
                // The two picks are saved as mappings under the company's guid, one per combo box,
                // in the order asserted.
                Assert.Equal(new[] { "LedgerName Capital", "Zerodha HDFC Bank" }, job.UiHelper.GetZerodhaContractNotesFieldMappings(job.Metadata.Company.Guid).Select(m => $"{m.PririRaColumnName} {m.ZerodhaContractNotesColumnName}"));

                // The journal screen flags the difference; the user adds the State GST line and uploads.
                var sheet = Field<Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet>(journalForm, "journalWithInventorySpreadSheet");
                // Verify stays on the same screen, so Click is told not to expect a new one.
                job.Click(journalForm, "btnVerify", false);
                // An exact list, so this must be the first and only message box of the run so far.
                Assert.Equal(new[] { "Sum Of Credit and Debit Amount should be 0." }, job.Messages);
                // Debits come to 15000 + 20 + 18 + 1.8 = 15039.8 and credits to 3000 + 12041.6 =
                // 15041.6, so a 1.8 debit on a new row just past the used range balances the
                // journal.
                int last = sheet.ActiveSheet.UsedRange.LastRow + 1;
                foreach (var (column, value) in new[] { (2, "Journal"), (3, "15-Apr-2024"), (4, "Z" + job.Number), (5, "State GST"), (6, "1.8") }) sheet.ActiveSheet.Range[last, column].Value = value;
                job.Click(journalForm, "btnUpload", false);
                // Last, because the verify message stays in the list.
                Assert.StartsWith("Upload Completed", job.Messages.Last());
                Assert.Contains("Z" + job.Number, Vouchers("Journal"));
            }
        }

        /// <summary>
        /// Runs a Zerodha ledger file from its button with the ledgers chosen (the last one
        /// misspelt): verify flags the journal posted to it, the user corrects it and uploads.
        /// The next opening offers the first ledger again.
        /// </summary>
        private static void Journals(Job job, string button, string file, (string Box, string Ledger)[] ledgers, string corrected, string[] lines, params string[] narrations)
        {
            // The screen is kept so the same button can be clicked again at the end.
            var screen = job.Open<ZerodhaToTallyForm>();
            var form = job.Click(screen, button);
            form.Controls["txtFile"].Text = file;
            foreach (var (box, ledger) in ledgers) form.Controls[box].Text = ledger;
            var journal = job.Click(form, "btnLoad");
            var sheet = Field<Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet>(journal, "journalSpreadSheet").ActiveSheet;
            // Verify fills in the sheet's comments but opens no screen.
            job.Click(journal, "btnVerify", false);
            // Rows start at 3, under the headers; each string is the ledger, debit and credit from
            // columns 5 to 7, and "//" is the blank row between two journals.
            Assert.Equal(lines, Enumerable.Range(3, lines.Length).Select(r => $"{sheet.Range[r, 5].DisplayText}/{sheet.Range[r, 6].DisplayText}/{sheet.Range[r, 7].DisplayText}"));
            // Single fails unless exactly one line is flagged.
            int flagged = Enumerable.Range(3, lines.Length).Single(r => sheet.Range[r, 5].Comment != null);
            Assert.Equal("Ledger does not exists in tally.", sheet.Range[flagged, 5].Comment.Text);
            // Only the flagged cell is overwritten, so the other lines upload as loaded.
            sheet.Range[flagged, 5].Value = corrected;
            job.Click(journal, "btnUpload", false);
            Assert.StartsWith("Upload Completed", job.Messages.Last());
            var vouchers = Vouchers("Journal");
            // Each narration must be on some journal in Tally, not necessarily on separate ones.
            Assert.All(narrations, n => Assert.Contains(n, vouchers));
            // Reopening from the same screen must show the first ledger chosen on this run.
            Assert.Equal(ledgers[0].Ledger, job.Click(screen, button).Controls[ledgers[0].Box].Text);
        }

        [Fact]
        public void TaxPnlBecomesOneJournalATrade()
        {
            using (var job = new Job())
            {
                // Zerodha's tax P&L: title rows, then a section's header and its trades; an
                // intraday profit, a short term loss and a long term profit.
                string file = Workbook(Path.Combine(job.Root, "taxpnl.xlsx"), "Sheet1",
                    new object[] { "Tax P&L Statement for Equity" }, new object[] { "Equity - Intraday and Delivery" },
                    new object[] { "Symbol", "ISIN", "Entry Date", "Exit Date", "Quantity", "Buy Value", "Sell Value", "Profit", "Period of Holding" },
                    new object[] { "I" + job.Number, "INE009A01021", "2024-04-15", "2024-04-15", 10, 15000, 15100, 100, "Intraday" },
                    new object[] { "S" + job.Number, "INE081A01020", "2024-04-15", "2024-06-20", 20, 3000, 2950, -50, "66" },
                    new object[] { "L" + job.Number, "INE081A01020", "2023-01-22", "2024-06-20", 5, 1000, 1300, 300, "525" });
                // Each trade becomes a journal between Capital and its period's ledger: the
                // intraday profit of 100 credits Other Charges, the short term loss of 50 debits
                // Discount Received and credits Capital, and the long term profit of 300 credits
                // Long Term Gain.
                Journals(job, "btnZerodhaTaxPnlToTally", file, new[] { ("LedgerName", "Capital"), ("Intraday", "Other Charges"), ("Short_Term_Capital_Gain", "Discount Received"), ("Long_Term_Capital_Gain", "Long Term Gain") }, "Other Charges",
                    new[] { "Capital/100.00/", "Other Charges//100.00", "//", "Capital//50.00", "Discount Received/50.00/", "//", "Capital/300.00/", "Long Term Gain//300.00" },
                    "I" + job.Number, "S" + job.Number, "L" + job.Number);
            }
        }

        [Fact]
        public void DpAndAmcChargesBecomeJournals()
        {
            using (var job = new Job())
            {
                // Zerodha's funds ledger: the header, then charges, a settlement and funds added.
                string file = Workbook(Path.Combine(job.Root, "ledger.xlsx"), "Sheet1",
                    new object[] { "Ledger for the period" },
                    new object[] { "Particulars", "Posting Date", "Cost Center", "Voucher Type", "Debit", "Credit", "Net Balance" },
                    new object[] { "DP Charges for Sale of INFY D" + job.Number, "2024-04-15", "NSE-EQ", "Book Voucher", 15.93, 0, -15.93 },
                    new object[] { "Net settlement for Equity N" + job.Number, "2024-04-16", "NSE-EQ", "Bank Receipts", 0, 3000, 2984.07 },
                    new object[] { "AMC for Demat Account A" + job.Number, "2024-04-17", "NSE-EQ", "Journal Entry", 88.5, 0, 2895.57 });
                // The DP charge of 15.93 and the AMC of 88.5 each debit their ledger and credit
                // the bank, shown to two places as 88.50.
                Journals(job, "btnZerodhaDpAmcChargesToTally", file, new[] { ("Zerodha", "HDFC Bank"), ("DPCharges", "Brokerage"), ("AMC", "Demat Charges") }, "Brokerage",
                    new[] { "Brokerage/15.93/", "HDFC Bank//15.93", "//", "Demat Charges/88.50/", "HDFC Bank//88.50" },
                    "D" + job.Number, "A" + job.Number);
                // The settlement row carries a credit rather than a charge, and no journal is made
                // from it.
                Assert.DoesNotContain("N" + job.Number, Vouchers("Journal"));
            }
        }
    }
}
