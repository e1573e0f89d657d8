using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BusinessEntity;
using ClosedXML.Excel;
using DataLayer;
using JaldeTix;
using JaldeTix.Helper;
using JaldeTix.StockBroker.Zerodha.ContractNotes;
using Utility;
using Xunit;

namespace Tests.ECommerce2
{
    /// <summary>
    /// A Zerodha contract note through its screen to the journal with inventory screen; the
    /// application data folder (XDG_CONFIG_HOME under Mono) is a fresh temporary folder.
    /// </summary>
    [Collection("LocalDb")]
    public class ZerodhaTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "zerodha-" + Guid.NewGuid().ToString("N"));
        private readonly string _previous = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly Timer timer = new Timer { Interval = 200 };

        public ZerodhaTests()
        {
            Directory.CreateDirectory(Path.Combine(_root, "PririRaApp", "Input"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _root);
            BaseDL.PortNumber = "9000";
            BaseDL.Platform = "64";
            // Message boxes are closed as they come up.
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) box.Close();
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _previous);
            Directory.Delete(_root, true);
        }

        private static void Workbook(string path, params object[][] rows)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var workbook = new XLWorkbook())
            {
                var sheet = workbook.AddWorksheet("Sheet1");
                for (int r = 0; r < rows.Length; r++)
                    for (int c = 0; c < rows[r].Length; c++)
                        if (rows[r][c] != null) sheet.Cell(r + 1, c + 1).Value = rows[r][c];
                workbook.SaveAs(path);
            }
        }

        private static T Field<T>(object target, string name) =>
            (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);

        [Fact]
        public void ContractNoteBecomesOneJournalWithTheSharesChargesAndNetAmount()
        {
            var company = new CompanyDL().GetAllCompanies().First(c => c.CompanyName == "Sample Traders Pvt Ltd");
            var metadata = new EntityMetadata(company, string.Empty, string.Empty, string.Empty) { TallyServerPort = "9000" };
            var fileUtility = new FileUtility();
            var uiHelper = new UIHelper(fileUtility, metadata);
            Workbook(Path.Combine(_root, "PririRaApp", "Data\\Spreadsheet\\JournalWithInventoryByRow.xlsx"),
                new object[] { "RowId", "Voucher_Type", "Date", "Voucher_Number", "Ledger_Name", "Debit_Amount", "Credit_Amount", "Cost_Centre", "Inventory_Name", "HSN_Code", "Godown_Name", "Inventory_Qty", "Inventory_UOM", "Inventory_Rate", "Inventory_Amount", "Narration", "Reference_Number", "Control Check", "Status", "StatusComments" });

            // Zerodha's layout: the note number and trade date, the trades, then the charges and
            // the net amount with their values in the last column; the GST row is misspelt.
            string file = Path.Combine(_root, "contract-note.xlsx");
            Workbook(file,
                new object[] { "CONTRACT NOTE NO: CN-101" },
                new object[] { "Trade Date:", new DateTime(2024, 4, 5) },
                new object[] { "Order No.", "Security/Contract Description", "Buy(B) / Sell(S)", "Quantity", "Net Rate per Unit (Rs)", "Net Total (Before Levies) (Rs)" },
                new object[] { "1001", "INFOSYS LIMITED - EQ / INE009A01021", "B", 10, 1500, -15000 },
                new object[] { "1002", "TATA STEEL LIMITED - EQ / INE081A01020", "S", 20, 150, 3000 },
                new object[] { "Brokerage(*)", null, null, null, null, -20 },
                new object[] { "Securities transaction tax", null, null, null, null, -18 },
                new object[] { "Central GST  (@9% of Brokerage, SEBI and Transaction Charges)", null, null, null, null, -1.8 },
                new object[] { "Stat GST  (@9% of Brokerage, SEBI and Transaction Charges)", null, null, null, null, -1.8 },
                new object[] { "Net amount Receivable by Client / (Payable by Client)", null, null, null, null, -12041.6 });

            using (var form = new ZerodhaContractNotesProcessingForm(fileUtility, uiHelper, metadata))
            {
                form.Show();
                form.Controls["txtFile"].Text = file;
                ((ComboBox)form.Controls["LedgerName"]).SelectedItem = "Capital";
                ((ComboBox)form.Controls["Zerodha"]).SelectedItem = "HDFC Bank";
                typeof(LedgerFileProcessingForm).GetMethod("btnLoad_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
            }
            var journalForm = Application.OpenForms.OfType<JournalWithInventoryByRowForm>().Single();
            var journal = Field<List<JournalWithInventoryEntity>>(journalForm, "JournalWithInventoryEntities").Single();
            journalForm.Close();

            // The bought shares debited and the sold ones credited, by their names before " - EQ / ";
            // the misspelt GST row is left out, so the journal does not balance and the journal
            // screen's total check will show it.
            Assert.Equal("CN-101", journal.VoucherNumber);
            Assert.Equal(new DateTime(2024, 4, 5), journal.TransactionDate);
            Assert.Equal(new[] { "Capital Debit 15000 INFOSYS LIMITED 10", "Capital Credit 3000 TATA STEEL LIMITED 20", "Brokerage Debit 20 0", "Securities Transaction Tax Debit 18 0", "Central GST Debit 1.8 0", "HDFC Bank Credit 12041.6 0" },
                journal.JournalWithInventoryLedgerEntities.Select(l => $"{l.LedgerName} {l.PostingType} {l.Amount:0.##} {l.InventoryName} {l.InventoryQty:0}".Replace("  ", " ")));
            Assert.Equal("Demat - Zerodha", journal.JournalWithInventoryLedgerEntities[0].GodownName);
            Assert.Equal(new[] { "LedgerName Capital", "Zerodha HDFC Bank" }, uiHelper.GetZerodhaContractNotesFieldMappings(company.Guid).Select(m => $"{m.PririRaColumnName} {m.ZerodhaContractNotesColumnName}"));
        }
    }
}
