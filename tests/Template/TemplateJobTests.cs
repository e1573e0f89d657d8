using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BusinessEntity;
using DataLayer;
using JaldeTix;
using JaldeTix.Tally.Template;
using Syncfusion.Windows.Forms.Spreadsheet;
using TallyServiceLayer;
using Xunit;

using static Tests.Screen;
namespace Tests.Template
{
    /// <summary>
    /// Runs the template jobs from their buttons on the main window against the Tally stand-in; the
    /// mappings and answers are kept in the fresh application data folder.
    /// </summary>
    [Collection("LocalDb")]
    public partial class TemplateJobTests : AppData
    {
        private readonly List<string> messages = new List<string>();
        private UploaderForm main;

        private string WriteFile(params string[] lines)
        {
            string file = Path.Combine(Root, Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllLines(file, lines);
            return file;
        }

        /// <summary>Clicks the job's button on the main window (Excel grant, the stand-in's company) and returns the mapping screen.</summary>
        private TemplateFieldMappingForm Open(string button)
        {
            if (main == null)
            {
                main = new UploaderForm(new UserAuthorizationResult { LicenceValidTill = DateTime.Today.AddDays(30), AccessList = new List<string> { "EXCEL_TO_TALLY" } });
                messages.AddRange(Dismissing(() => main.Show()));
            }
            // The button may sit on a tab not shown, so its click is raised as the button raises it.
            messages.AddRange(Dismissing(() => Call(Find<Button>(main, button), "OnClick", EventArgs.Empty)));
            return Application.OpenForms.OfType<TemplateFieldMappingForm>().Last();
        }

        private static IEnumerable<ComboBox> Fields(Form form) => form.Controls.Find("pnlFieldMapping", true)[0].Controls.OfType<ComboBox>();

        /// <summary>
        /// Opens the job, loads the file and maps every field to the file column of the same name, as
        /// the user picks them; the template is named and Next clicked. Returns the screen that follows.
        /// </summary>
        private Form Map(string button, string file)
        {
            var form = Open(button);
            Call(form, "LoadTemplateFile", file);
            Find<ComboBox>(form, "cbTemplateName").Text = "Monthly";
            foreach (var combo in Fields(form)) combo.SelectedItem = combo.Items.Cast<string>().FirstOrDefault(c => c.Replace(" ", "") == combo.Name.Substring(2)) ?? "";
            messages.AddRange(Dismissing(() => Find<Button>(form, "btnNext").PerformClick()));
            return Application.OpenForms.Cast<Form>().Last();
        }

        /// <summary>The next opening offers the saved template, and the file brings back each field as it was mapped.</summary>
        private void AssertOfferedAgain(string button, string file)
        {
            using (var form = Open(button))
            {
                Assert.Equal("Monthly", Find<ComboBox>(form, "cbTemplateName").Text);
                Call(form, "LoadTemplateFile", file);
                Assert.All(Fields(form), c => Assert.Equal(c.Items.Cast<string>().FirstOrDefault(i => i.Replace(" ", "") == c.Name.Substring(2)) ?? "", c.SelectedItem));
            }
        }

        /// <summary>
        /// Verifies the rows on the screen and returns the notes on flagged rows; those rows are taken
        /// out, the rest uploaded, and the statuses of the uploaded rows returned.
        /// </summary>
        private (List<string> notes, List<string> statuses) VerifyAndUpload(Form form)
        {
            var sheet = Controls(form).OfType<Spreadsheet>().Single();
            messages.AddRange(Dismissing(() => Call(form, "PopulateResultDataTableAndValidateData", false)));
            var used = sheet.ActiveSheet.UsedRange;
            var notes = new List<string>();
            for (int row = used.LastRow; row > 2; row--)
            {
                var flagged = Enumerable.Range(1, used.LastColumn).Select(c => sheet.ActiveSheet.Range[row, c].Comment?.Text).Where(t => t != null).ToList();
                if (flagged.Count > 0) { notes.AddRange(flagged); sheet.ActiveSheet.DeleteRow(row); }
            }
            messages.AddRange(Dismissing(() => Call(form, "btnUpload_Click", form, EventArgs.Empty)));
            return (notes, Field<DataTable>(form, "ResultDataTable").Rows.Cast<DataRow>().Select(r => r["Status"] + ("Uploaded".Equals(r["Status"]) ? "" : ": " + r["StatusComments"])).ToList());
        }

        /// <summary>
        /// The whole job: the file is mapped, its rows verified on the next screen (prepared first when
        /// given), the flagged one taken out and the rest uploaded; the vouchers numbered A reach the
        /// stand-in and those numbered B do not; the mapping is offered again. Returns the flag notes.
        /// </summary>
        private List<string> Run(string button, string voucherType, string[] lines, Action<Form> prepare = null)
        {
            string file = WriteFile(lines.Select(l => l.Replace("{n}", Number)).ToArray());
            var form = Map(button, file);
            prepare?.Invoke(form);
            var (notes, statuses) = VerifyAndUpload(form);
            Assert.True(statuses.Count > 0, "Nothing uploaded; the screens said: " + string.Join("\n", messages.Concat(notes)));
            Assert.True(statuses.All(s => s == "Uploaded"), string.Join("\n", statuses));
            string vouchers = Vouchers(voucherType);
            Assert.Contains("A" + Number, vouchers);
            Assert.DoesNotContain("B" + Number, vouchers);
            AssertOfferedAgain(button, file);
            return notes;
        }

        private static IEnumerable<Control> Controls(Control control) => control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));

        private static readonly string[] SalesLines = { "Invoice Number,Invoice Date,Customer Name,Taxable Amount" + Taxes,
            "A{n},2024-04-15,Mehta Electronics,1000,9,90,9,90,,", "A{n},2024-04-15,Mehta Electronics,500,9,45,9,45,,", "B{n},2024-04-16,,200,9,18,9,18,," };

        // The cess column is left unmapped, as the file has none.
        [Fact]
        public void SalesTemplate() => TotalOf1770("Kindly select valid customer name.", RunQuestionnaire("btnSalesFromTemplate", "Sales", SalesLines));

        /// <summary>With a sales ledger on each rate's row, the voucher posts to that ledger, not to the disabled common ledger's.</summary>
        [Fact]
        public void SalesTemplateWithLedgerPerRate()
        {
            ledgerPerRate = true;
            var run = RunQuestionnaire("btnSalesFromTemplate", "Sales", SalesLines);
            TotalOf1770("Kindly select valid customer name.", run);
            Assert.Contains(run.Voucher.Descendants("LEDGERNAME"), l => l.Value == "Sales @ 18%");
        }

        [Fact]
        public void PurchaseTemplate() => TotalOf1770("Kindly select valid supplier name.", RunQuestionnaire("btnPurchaseFromTemplate", "Purchase",
            "Invoice Number,Invoice Date,Supplier Name,Taxable Amount" + Taxes,
            "A{n},2024-04-15,Sharma Suppliers,1000,9,90,9,90,,", "A{n},2024-04-15,Sharma Suppliers,500,9,45,9,45,,", "B{n},2024-04-16,,200,9,18,9,18,,"));

        /// <summary>Invoice A's two lines reach the stand-in as one invoice of 1770 in all; invoice B, without party, is the one flagged.</summary>
        private static void TotalOf1770(string flag, (List<string> Notes, System.Xml.Linq.XElement Voucher) run)
        {
            Assert.Equal(new[] { flag }, run.Notes);
            Assert.Contains("1770", run.Voucher.ToString());
        }

        [Fact]
        public void BankWithForeignCurrencyTemplate()
        {
            string file = WriteFile("Transaction Date,Ledger Name,Local Deposit,Local Withdrawal,Foreign Deposit,Foreign Withdrawal,Foreign Currency Symbol,Narration",
                $"2024-04-15,Mehta Electronics,10020,,120,,$,R{Number}", $"2024-04-16,,,4150,,50,$,X{Number}", $"2024-04-16,Sharma Suppliers,,4150,,50,$,P{Number}");
            var bank = (BankOrCashWithForeignCurrencyForm)Map("btnBankOrCashWithForeignCurrencyTemplate", file);
            var banks = Field<Syncfusion.Windows.Forms.Tools.MultiColumnComboBox>(bank, "multiColumnBankNameComboBox");
            banks.SelectedIndex = banks.Items.Cast<BusinessEntity.ViewModel.LedgerViewModel>().ToList().FindIndex(l => l.Name == "HDFC Bank");
            var (notes, statuses) = VerifyAndUpload(bank);
            Assert.Equal(new[] { "Kindly select valid ledger name." }, notes);
            Assert.Equal(new[] { "Uploaded", "Uploaded" }, statuses);
            // The receipt of $120 = ₹10,020 keeps both figures.
            Assert.Contains("<AMOUNT>$120.00 = 10020.00</AMOUNT>", Voucher("Receipt", v => (string)v.Element("NARRATION") == "R" + Number).ToString());
            Assert.Contains("P" + Number, Vouchers("Payment"));
            AssertOfferedAgain("btnBankOrCashWithForeignCurrencyTemplate", file);
        }

        [Fact]
        public void BankTemplate()
        {
            const string header = "Transaction Date,Ledger Name,Deposit,Withdrawal,Narration";
            // A mistyped amount stops the load, naming its row and column.
            Map("btnBankTemplate", WriteFile(header, "2024-04-15,Mehta Electronics,1180,,x", "2024-04-16,Sharma Suppliers,,59O,y"));
            Assert.Contains(messages, m => m.Contains("RowIndex: 3, ColumnName: Withdrawal"));
            Assert.Empty(Application.OpenForms.OfType<BankOrCashForm>());

            string file = WriteFile(header, $"2024-04-15,Mehta Electronics,1180,,R{Number}", "", $"2024-04-16,,,590,X{Number}", $"2024-04-16,Sharma Suppliers,,590,P{Number}");
            var bank = (BankOrCashForm)Map("btnBankTemplate", file);
            var banks = Field<Syncfusion.Windows.Forms.Tools.MultiColumnComboBox>(bank, "multiColumnBankNameComboBox");
            banks.SelectedIndex = banks.Items.Cast<BusinessEntity.ViewModel.LedgerViewModel>().ToList().FindIndex(l => l.Name == "HDFC Bank");
            var (notes, statuses) = VerifyAndUpload(bank);
            Assert.Equal(new[] { "Kindly select valid ledger name." }, notes);
            Assert.Equal(new[] { "Uploaded", "Uploaded" }, statuses);
            Assert.Contains("R" + Number, Vouchers("Receipt"));
            Assert.Contains("P" + Number, Vouchers("Payment"));
            AssertOfferedAgain("btnBankTemplate", file);
        }
    }
}
