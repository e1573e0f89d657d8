using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BusinessEntity;
using ClosedXML.Excel;
using DataLayer;
using JaldeTix;
using JaldeTix.Helper;
using TallyServiceLayer;
using Utility;
using Utility.Interface;
using Xunit;

namespace Tests.Purchase
{
    /// <summary>
    /// Runs the purchase and bank screens as the main window opens them, against the Tally stand-in;
    /// the application data folder (XDG_CONFIG_HOME under Mono) is a fresh temporary folder.
    /// </summary>
    [Collection("LocalDb")]
    public class PurchaseScreenTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "purchase-" + Guid.NewGuid().ToString("N"));
        private readonly string _previous = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly string _number = Guid.NewGuid().ToString("N").Substring(0, 6);

        public PurchaseScreenTests()
        {
            Directory.CreateDirectory(_root);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _root);
            // The folders the installed program brings along.
            foreach (var folder in new[] { "Input", "Output" }) Directory.CreateDirectory(Path.Combine(_root, "PririRaApp", folder));
            BaseDL.PortNumber = "9000";
            BaseDL.Platform = "64";
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _previous);
            Directory.Delete(_root, true);
        }

        private static string Workbook(string path, params object[][] rows)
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
            return path;
        }

        /// <summary>The screen's base sheet, where the installed program keeps it (its name joins the folders with '\').</summary>
        private static string Template(string name) =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PririRaApp", "Data\\Spreadsheet\\" + name);

        private static (IFileUtility, UIHelper, EntityMetadata) Dependencies()
        {
            var company = new CompanyDL().GetAllCompanies().First(c => c.CompanyName == "Sample Traders Pvt Ltd");
            var metadata = new EntityMetadata(company, string.Empty, string.Empty, string.Empty) { TallyServerPort = "9000" };
            IFileUtility fileUtility = new FileUtility();
            return (fileUtility, new UIHelper(fileUtility, metadata), metadata);
        }

        private static object Call(Form form, string method, params object[] args) =>
            form.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);

        private static T Field<T>(Form form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

        /// <summary>Answers every message box the screen shows while the action runs.</summary>
        private static void WithDialogsAnswered(Action action)
        {
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (var dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) dialog.Close();
                };
                timer.Start();
                action();
            }
        }

        /// <summary>The vouchers of that type the stand-in holds, as Tally's day book export lists them.</summary>
        private static string Vouchers(string type) => new BaseService("http://localhost", "9000").SendRequest(
            "<ENVELOPE><HEADER><TALLYREQUEST>Export Data</TALLYREQUEST></HEADER><BODY><EXPORTDATA><REQUESTDESC><STATICVARIABLES>" +
            $"<SVCURRENTCOMPANY>Sample Traders Pvt Ltd</SVCURRENTCOMPANY><VOUCHERTYPENAME>{type}</VOUCHERTYPENAME></STATICVARIABLES></REQUESTDESC></EXPORTDATA></BODY></ENVELOPE>");

        [Fact]
        public void PurchaseFormFlagsWrongTotalAndUploadsTheGoodRows()
        {
            var (fileUtility, uiHelper, metadata) = Dependencies();
            var groups = new object[] { null, null, null, null, null, null, null, null, "Purchase", "Duties and Taxes", "Duties and Taxes", "Rounding Off" };
            var header = new object[] { "RowId", "Voucher_Type", "Invoice_Date", "Invoice_Number", "Supplier_Name", "Supplier_GSTIN", "Place_of_Supply", "Narration", "Purchase @ 18%", "CGST", "SGST", "Round Off", "Total", "Status", "StatusComments" };
            Workbook(Template("PurchaseSheet.xlsx"), groups, header);
            var input = Workbook(Path.Combine(_root, "purchase.xlsx"), groups, header,
                new object[] { 1, "Purchase", new DateTime(2024, 4, 5), "A" + _number, "Sharma Suppliers", null, null, "first", 100, 9, 9, 0, 118 },
                new object[] { 2, "Purchase", new DateTime(2024, 4, 6), "B" + _number, "Sharma Suppliers", null, null, "typo", 100, 9, 9, 0, 181 },
                new object[] { 3, "Purchase", new DateTime(2024, 4, 7), "C" + _number, "Gupta Traders", null, null, "third", 200, 18, 18, 0, 236 });

            using (var form = new PurchaseForm(fileUtility, uiHelper, metadata))
            {
                form.Show();
                var sheet = Field<Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet>(form, "purchaseSpreadSheet");
                sheet.Open(input);
                WithDialogsAnswered(() => Assert.False((bool)Call(form, "PopulateResultDataTableAndValidateData", false)));
                Assert.StartsWith("Total value is not matching", sheet.ActiveSheet.Range[4, 13].Comment.Text);

                // The user takes the flagged row out and uploads the rest.
                sheet.ActiveSheet.DeleteRow(4);
                WithDialogsAnswered(() => Call(form, "btnUpload_Click", form, EventArgs.Empty));
                var table = Field<DataTable>(form, "ResultDataTable");
                Assert.Equal(new[] { "Uploaded", "Uploaded" }, table.Rows.Cast<DataRow>().Select(r => r["Status"].ToString()));
            }
            var vouchers = Vouchers("Purchase");
            Assert.Contains("A" + _number, vouchers);
            Assert.Contains("C" + _number, vouchers);
            Assert.DoesNotContain("B" + _number, vouchers);
        }

        [Fact]
        public void BankOrCashFormFlagsUnknownCostCentreAndUploadsTheGoodRows()
        {
            var (fileUtility, uiHelper, metadata) = Dependencies();
            var header = new object[] { "Date", "Ledger_Name", "Narration", "Receipt/Deposit", "Payment/Withdrawal", "Cost_Centre", "Reference_Number", "Voucher_Number", "Instrument_Number", "Instrument_Date", "Instrument_Bank_Name", "Status", "StatusComments" };
            var hints = new object[] { "dd-MMM-yyyy", "Party or expense ledger" };
            Workbook(Template("BankOrCashSheet.xlsx"), header, hints);
            var input = Workbook(Path.Combine(_root, "bank.xlsx"), header, hints,
                new object[] { new DateTime(2024, 4, 8), "Mehta Electronics", "R" + _number, 500, null, "Head Office" },
                new object[] { new DateTime(2024, 4, 9), "Mehta Electronics", "X" + _number, 700, null, "Head Ofice" },
                new object[] { new DateTime(2024, 4, 10), "Sharma Suppliers", "P" + _number, null, 300 });

            using (var form = new BankOrCashForm(fileUtility, uiHelper, metadata))
            {
                form.Show();
                var bank = Field<Syncfusion.Windows.Forms.Tools.MultiColumnComboBox>(form, "multiColumnBankNameComboBox");
                bank.SelectedIndex = bank.Items.Cast<BusinessEntity.ViewModel.LedgerViewModel>().ToList().FindIndex(l => l.Name == "HDFC Bank");
                var sheet = Field<Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet>(form, "bankOrCashSpreadSheet");
                sheet.Open(input);
                WithDialogsAnswered(() => Assert.False((bool)Call(form, "PopulateResultDataTableAndValidateData", false)));
                Assert.Equal("Kindly select valid cost centre name.", sheet.ActiveSheet.Range[4, 6].Comment.Text);

                sheet.ActiveSheet.DeleteRow(4);
                WithDialogsAnswered(() => Call(form, "btnUpload_Click", form, EventArgs.Empty));
                var table = Field<DataTable>(form, "ResultDataTable");
                Assert.Equal(new[] { "Uploaded", "Uploaded" }, table.Rows.Cast<DataRow>().Select(r => r["Status"].ToString()));
            }
            Assert.Contains("R" + _number, Vouchers("Receipt"));
            Assert.Contains("P" + _number, Vouchers("Payment"));
            Assert.DoesNotContain("X" + _number, Vouchers(""));
        }
    }
}
