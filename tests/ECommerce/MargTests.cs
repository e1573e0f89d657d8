using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BusinessEntity.ViewModel;
using JaldeTix.ECommerce.Marg;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.WinForms.ListView;
using Xunit;

using static Tests.Screen;
namespace Tests.ECommerce
{
    /// <summary>Marg's GST reports and bank book from the Marg screen through questionnaire and mapping to vouchers in Tally.</summary>
    [Collection("LocalDb")]
    public class MargTests
    {
        /// <summary>
        /// Marg's layout: four title rows, a two-row header (tax names over %age and Amount), a
        /// section heading, then one row per invoice or note line with its item; the first column is
        /// blank. The second one's party or item is misspelt.
        /// </summary>
        private static string Report(Job job, string section, string party, string misspelt, string item) => Workbook(Path.Combine(job.Root, "marg.xlsx"), "Sheet1",
            new object[] { "x" }, new object[] { "Sample Traders Pvt Ltd" }, new object[] { "GSTR" }, new object[] { "April 2024" }, new object[] { "" },
            new object[] { null, "S.No", "Desc", "GSTIN", "Invoice Date", "Invoice No.", "Invoice Value", "Local/Central", "Invoice Type", "Taxable Amount", "CGST", null, "SGST", null, "IGST", null, "Cess", "Item Name", "Quantity" },
            new object[] { null, null, null, null, null, null, null, null, null, null, "%age", "Amount", "%age", "Amount", "%age", "Amount" },
            new object[] { null, section },
            new object[] { null, "1", party, "", "2024-04-15", "A" + job.Number, "118", "Local", "B2B", "100", "9", "9", "9", "9", "0", "0", "0", "Wireless Keyboard", "2" },
            new object[] { null, "2", misspelt, "", "2024-04-14", "B" + job.Number, "236", "Local", "B2B", "200", "9", "18", "9", "18", "0", "0", "0", item, "1" });

        /// <summary>
        /// Runs a Marg report from its button as a user answers the questionnaire (with or without
        /// inventory, no common party) and picks the narration, or with inventory the item, on the
        /// mapping; A reaches Tally as the voucher type, B is flagged. The next opening offers the
        /// saved pick again.
        /// </summary>
        private static void Voucher(string button, string ledger, string type, string sheet, string flag, string party, string misspelt, string number = "Invoice_Number", bool inventory = false)
        {
            using (var job = new Job())
            {
                string file = Report(job, type == "Debit Note" ? "Less: Credit/Debit Note & Refund Vouchers" : "B2B Invoices", party, inventory ? party : misspelt, inventory ? misspelt : "Wireless Keyboard");
                var (combo, pick) = inventory ? ("cbInventoryName", "Item Name") : ("cbNarration", "Invoice Type");
                var screen = job.Open<MargToTallyForm>();
                Form Mapping()
                {
                    var questionnaire = job.Click(screen, button);
                    Find<RadioButton>(questionnaire, inventory ? "rbYesAccountingWithInventory" : "rbNoAccountingWithInventory").Checked = true;
                    Find<RadioButton>(questionnaire, party == "Mehta Electronics" ? "rbNoCommonCustomers" : "rbNoCommonSuppliers").Checked = true;
                    Job.Answer(questionnaire, file, new Dictionary<string, string> { ["VoucherType"] = type, [ledger] = ledger == "SalesLedger" ? "Sales @ 18%" : "Purchase @ 18%", ["CGST"] = "CGST", ["SGST"] = "SGST", ["IGST"] = "IGST" });
                    return job.Click(questionnaire, "btnNext");
                }
                var mapping = Mapping();
                Find<SfComboBox>(mapping, combo).SelectedItems.Add(pick);
                var upload = job.Click(mapping, "btnLoad");
                // The user picks the nature of the returns on the sheet, where it asks for one.
                var cells = Field<Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet>(upload, sheet).ActiveSheet;
                foreach (int column in Enumerable.Range(1, cells.UsedRange.LastColumn).Where(c => cells.Range[2, c].DisplayText == "Nature_of_Return"))
                    foreach (int row in new[] { 3, 4 }) cells.Range[row, column].Value = "01-Sales Return";
                Assert.Equal(flag, job.VerifyAndUpload(upload, sheet, number));
                var vouchers = Vouchers(type);
                Assert.Contains("A" + job.Number, vouchers);
                Assert.DoesNotContain("B" + job.Number, vouchers);
                Assert.Equal(new object[] { pick }, Find<SfComboBox>(Mapping(), combo).SelectedItems);
            }
        }

        [Fact]
        public void MargGstr1BecomesSales() => Voucher("btnMargGstr1ToTally", "SalesLedger", "Sales", "salesSpreadSheet", "Kindly select valid customer name.", "Mehta Electronics", "Mehta Electronix");

        [Fact]
        public void MargGstr1CreditNotesBecomeCreditNotes() => Voucher("btnMargGstr1CreditNotesToTally", "SalesLedger", "Credit Note", "creditNotesSpreadSheet", "Kindly select valid customer name.", "Mehta Electronics", "Mehta Electronix", "CN_Number");

        [Fact]
        public void MargGstr2BecomesPurchases() => Voucher("btnMargGstr2ToTally", "PurchaseLedger", "Purchase", "purchaseSpreadSheet", "Ledger does not exists in tally.", "Sharma Suppliers", "Sharma Supplers");

        [Fact]
        public void MargGstr2DebitNotesBecomeDebitNotes() => Voucher("btnMargGstr2DebitNotesToTally", "PurchaseLedger", "Debit Note", "debitNotesSpreadSheet", "Ledger does not exists in tally.", "Sharma Suppliers", "Sharma Supplers", "DN_Number");

        [Fact]
        public void MargGstr1WithInventoryBecomesSales() => Voucher("btnMargGstr1ToTally", "SalesLedger", "Sales", "salesWithInventorySpreadSheet", "Inventory does not exists in tally.", "Mehta Electronics", "Wireles Keyboard", inventory: true);

        [Fact]
        public void MargGstr1CreditNotesWithInventoryBecomeCreditNotes() => Voucher("btnMargGstr1CreditNotesToTally", "SalesLedger", "Credit Note", "creditNotesWithInventorySpreadSheet", "Inventory does not exists in tally.", "Mehta Electronics", "Wireles Keyboard", "CN_Number", true);

        [Fact]
        public void MargGstr2WithInventoryBecomesPurchases() => Voucher("btnMargGstr2ToTally", "PurchaseLedger", "Purchase", "purchaseWithInventorySpreadSheet", "Inventory does not exists in tally.", "Sharma Suppliers", "Wireles Keyboard", inventory: true);

        [Fact]
        public void MargGstr2DebitNotesWithInventoryBecomeDebitNotes() => Voucher("btnMargGstr2DebitNotesToTally", "PurchaseLedger", "Debit Note", "debitNotesWithInventorySpreadSheet", "Inventory does not exists in tally.", "Sharma Suppliers", "Wireles Keyboard", "DN_Number", true);

        [Fact]
        public void MargBankBookBecomesReceiptsAndPayments()
        {
            using (var job = new Job())
            {
                // Marg's bank book: title rows, the header, the opening balance, then one row per
                // entry (the party, a debit for money in, a credit for money out) with its narration
                // on the next row, up to the total. The second party is misspelt.
                string file = Workbook(Path.Combine(job.Root, "bank.xlsx"), "Sheet1",
                    new object[] { "x" }, new object[] { null, "Sample Traders Pvt Ltd" }, new object[] { null, "HDFC Bank Book" },
                    new object[] { null, "Date", "Particulars", "Debit", "Credit" },
                    new object[] { null, null, "Opening Balance", "5000", null },
                    new object[] { null, "15-04-2024", "Mehta Electronics", "1180", null }, new object[] { null, null, "R" + job.Number },
                    new object[] { null, "16-04-2024", "Kumar Storez", "200", null }, new object[] { null, null, "X" + job.Number },
                    new object[] { null, "17-04-2024", "Sharma Suppliers", null, "590" }, new object[] { null, null, "P" + job.Number },
                    new object[] { null, "Total", null, "1380", "590" });
                var form = job.Click(job.Open<MargToTallyForm>(), "btnMargBankToTally");
                Find<TextBox>(form, "txtMargBankTransactionsTemplateFile").Text = file;
                var bank = job.Click(form, "btnLoad");
                var banks = Find<MultiColumnComboBox>(bank, "multiColumnBankNameComboBox");
                banks.SelectedIndex = banks.Items.Cast<LedgerViewModel>().ToList().FindIndex(l => l.Name == "HDFC Bank");
                Assert.Equal("Ledger does not exists in tally.", job.VerifyAndUpload(bank, "bankOrCashSpreadSheet", "Ledger_Name"));
                // Each entry keeps the day-first date of its row.
                Assert.Equal("20240415", (string)Screen.Voucher("Receipt", v => (string)v.Element("NARRATION") == "R" + job.Number).Element("DATE"));
                Assert.Contains("P" + job.Number, Vouchers("Payment"));
                Assert.DoesNotContain("X" + job.Number, Vouchers(""));
            }
        }
    }
}
