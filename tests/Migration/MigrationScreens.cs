using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BusinessEntity;
using BusinessEntity.ViewModel;
using DataLayer;
using JaldeTix;
using Syncfusion.Windows.Forms.Spreadsheet;
using Syncfusion.Windows.Forms.Tools;
using Xunit;

using static Tests.Screen;
namespace Tests.Migration
{
    /// <summary>
    /// What the migration tests share: a fresh application data folder holding the shipped base sheets,
    /// the screens' private parts, their message boxes answered, the Tally company and what its stand-in holds.
    /// </summary>
    public abstract class MigrationScreens : AppData
    {
        internal static object Click(object form, string handler) => Call(form, handler, null, EventArgs.Empty);

        /// <summary>Opens a migration of the hub for the given dates; gives the screen it opens with the documents.</summary>
        internal static T Fetch<T>(Form hub, string button, DateTime from, DateTime to) where T : Form
        {
            WithDialogsAnswered(() =>
            {
                Click(hub, button);
                var criteria = Application.OpenForms.OfType<QuickBooksFetchCriteriaForm>().Single();
                Field<DateTimePicker>(criteria, "dtpStartDate").Value = from;
                Field<DateTimePicker>(criteria, "dtpEndDate").Value = to;
                Click(criteria, "btnOk_Click");
            });
            return Application.OpenForms.OfType<T>().Last();
        }

        /// <summary>
        /// The user's steps on a screen of migrated documents with items: the party and item of the first row get this run's
        /// names and a unit (QuickBooks gives none); verify offers to create the missing ledgers, then the missing item, each
        /// agreed to and created in the screen it opens; the documents are uploaded. Gives the party's name.
        /// </summary>
        internal string UploadWithNewPartyAndItem(Form screen, string sheet, string party, string unit, Type ledgersForm, Type itemsForm)
        {
            var rows = Field<Spreadsheet>(screen, sheet).ActiveSheet;
            rows.Range[3, Field<int>(screen, party)].Value += " " + Number;
            rows.Range[3, Field<int>(screen, "inventoryNameColumnIndex")].Value += " " + Number;
            rows.Range[3, Field<int>(screen, "inventoryUnitOfMeasurementColumnIndex")].Value = unit;
            foreach (var (missing, form) in new[] { ("Missing Ledger", ledgersForm), ("Missing Inventory", itemsForm) })
            {
                Assert.Equal(missing, WithDialogsAnswered(() => Click(screen, "btnVerify_Click"), missing).Last());
                WithDialogsAnswered(() => Click(Application.OpenForms.Cast<Form>().Last(form.IsInstanceOfType), "btnCreate_Click"));
            }
            WithDialogsAnswered(() => Click(screen, "btnUpload_Click"));
            return rows.Range[3, Field<int>(screen, party)].Value;
        }

        /// <summary>
        /// A bank register exported from QuickBooks, imported from the hub into the HDFC Bank ledger: verify flags the line
        /// without amount; the user takes it out and the others reach the Tally stand-in as receipt and payment.
        /// </summary>
        internal void BankRegisterReachesTally(Form hub)
        {
            var file = Path.Combine(Root, "register.csv");
            File.WriteAllText(file, "Date,Ref No.,Payee,Memo,Payment,Deposit\n2024-04-15,R1,Mehta Electronics,order " + Number +
                ",,1180.00\n2024-04-16,X1,Sharma Suppliers,charges " + Number + ",,\n2024-04-17,P1,Sharma Suppliers,stationery " + Number + ",500.00,\n");
            WithDialogsAnswered(() =>
            {
                Click(hub, "btnImportBankStatements_Click");
                Application.OpenForms.OfType<QuickBooksImportBankStatement>().Single().ImportFiles(new[] { file });
            });
            var form = Application.OpenForms.OfType<BankOrCashForm>().Single();
            var sheet = Field<Spreadsheet>(form, "bankOrCashSpreadSheet").ActiveSheet;
            var bank = Field<MultiColumnComboBox>(form, "multiColumnBankNameComboBox");
            bank.SelectedIndex = bank.Items.Cast<LedgerViewModel>().ToList().FindIndex(l => l.Name == "HDFC Bank");
            Assert.Equal(new[] { "ERROR" }, WithDialogsAnswered(() => Click(form, "btnVerify_Click")));
            Assert.Equal("Kindly provide either credit or debit amount.", sheet.Range[4, 5].Comment.Text);
            sheet.DeleteRow(4);
            WithDialogsAnswered(() => Click(form, "btnUpload_Click"));
            var lines = Tally("SELECT v.`$VoucherTypeName`, e.`$LedgerName`, e.`$Amount` FROM Voucher v JOIN LedgerEntry e ON e.`$VoucherId` = v.`$MasterId` " +
                "WHERE v.`$Narration` LIKE ? ORDER BY v.`$Date`, e.`$Amount`", "% " + Number);
            Assert.Equal(new[] { "Receipt HDFC Bank -1180.00", "Receipt Mehta Electronics 1180.00", "Payment Sharma Suppliers -500.00", "Payment HDFC Bank 500.00" },
                lines.Select(l => string.Join(" ", l.Select(v => Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)))));
        }

        internal static EntityMetadata Metadata() =>
            new EntityMetadata(new CompanyDL().GetAllCompanies().First(c => c.CompanyName == "Sample Traders Pvt Ltd"), string.Empty, string.Empty, string.Empty) { TallyServerPort = "9000" };

        /// <summary>The sheet's data rows (from row 3) as header → text, up to the first row without a value in the given column.</summary>
        internal static List<Dictionary<string, string>> Rows(Spreadsheet sheet, string key = "Name")
        {
            var range = sheet.ActiveSheet;
            var headers = Enumerable.Range(1, 40).Select(c => range.Range[2, c].DisplayText).ToList();
            return Enumerable.Range(3, 200).TakeWhile(r => !string.IsNullOrEmpty(range.Range[r, headers.IndexOf(key) + 1].DisplayText))
                .Select(r => headers.Select((h, c) => (h, c)).Where(x => x.h.Length > 0).GroupBy(x => x.h).ToDictionary(g => g.Key, g => range.Range[r, g.First().c + 1].DisplayText)).ToList();
        }

        /// <summary>Rows of the Tally stand-in's tables, read over ODBC as the program reads them.</summary>
        internal static List<object[]> Tally(string query, params object[] values)
        {
            using (var connection = new OdbcConnection(BaseDL.ConnectionString))
            using (var command = new OdbcCommand(query, connection))
            {
                connection.Open();
                foreach (var value in values) command.Parameters.AddWithValue("?", value);
                var rows = new List<object[]>();
                using (var reader = command.ExecuteReader())
                    while (reader.Read()) { var row = new object[reader.FieldCount]; reader.GetValues(row); rows.Add(row); }
                return rows;
            }
        }
    }
}
