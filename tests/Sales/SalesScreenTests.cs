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
using Utility;
using Utility.Interface;
using Xunit;

namespace Tests.Sales
{
    /// <summary>
    /// Runs the Excel to Tally screens as the main window opens them, against the Tally stand-in;
    /// the application data folder (XDG_CONFIG_HOME under Mono) is a fresh temporary folder.
    /// </summary>
    [Collection("LocalDb")]
    public class SalesScreenTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "sales-" + Guid.NewGuid().ToString("N"));
        private readonly string _previous = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public SalesScreenTests()
        {
            Directory.CreateDirectory(_root);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _root);
            // The folders the installer makes for the screens' input and result files.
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

        private static string Template(string name) =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PririRaApp", "Data", "Spreadsheet", name);

        /// <summary>Opens a screen as the main window does: metadata of the Tally company, its UI helper.</summary>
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

        // Upload is not tested: the request templates it reads (JaldeTix.XmlRequestTemplate.*.xml) are not in the tree.
        [Fact]
        public void SalesFormVerifyFlagsTheRowWithAnUnknownCustomer()
        {
            var (fileUtility, uiHelper, metadata) = Dependencies();
            Workbook(Template("SalesSheet.xlsx"),
                new object[] { null, null, null, null, null, null, null, null, null, "Sales", "Duties and Taxes", "Duties and Taxes", "Round Off" },
                new object[] { "RowId", "Voucher_Type", "Invoice_Date", "Invoice_Number", "Customer_Name", "Customer_GSTIN", "Place_of_Supply", "Narration", "Total" });
            var number = Guid.NewGuid().ToString("N").Substring(0, 6);
            var input = Workbook(Path.Combine(_root, "sales.xlsx"),
                new object[] { null, null, null, null, null, null, null, null, null, "Sales", "Duties and Taxes", "Duties and Taxes", "Round Off" },
                new object[] { "RowId", "Voucher_Type", "Invoice_Date", "Invoice_Number", "Customer_Name", "Customer_GSTIN", "Place_of_Supply", "Narration", "Total", "Sales @ 18%", "CGST", "SGST", "Round Off", "Status", "StatusComments" },
                new object[] { 1, "Sales", new DateTime(2024, 4, 5), "A" + number, "Mehta Electronics", null, null, "first", 118, 100, 9, 9, 0 },
                new object[] { 2, "Sales", new DateTime(2024, 4, 6), "B" + number, "Mehta Electronix", null, null, "typo", 118, 100, 9, 9, 0 },
                new object[] { 3, "Sales", new DateTime(2024, 4, 7), "C" + number, "Mehta Electronics", null, null, "third", 236, 200, 18, 18, 0 });

            using (var form = new SalesForm(fileUtility, uiHelper, metadata))
            {
                form.Show();
                Field<Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet>(form, "salesSpreadSheet").Open(input);
                WithDialogsAnswered(() => Assert.False((bool)Call(form, "PopulateResultDataTableAndValidateData", false)));
                Assert.Equal(3, Field<DataTable>(form, "ResultDataTable").Rows.Count);
                Assert.Equal(new[] { "Mehta Electronix" }, Field<System.Collections.Generic.List<string>>(form, "invalidInputSalesPartyNameLedgers"));
            }
        }
    }
}
