using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BusinessEntity;
using BusinessEntity.ECommerce.Marg;
using ClosedXML.Excel;
using DataLayer;
using JaldeTix;
using JaldeTix.ECommerce.Marg.GSTR1;
using JaldeTix.Helper;
using Utility;
using Xunit;

namespace Tests.ECommerce2
{
    /// <summary>
    /// Marg's GSTR-1 report through its field mapping to the sales screen, against the Tally stand-in;
    /// the application data folder (XDG_CONFIG_HOME under Mono) is a fresh temporary folder.
    /// </summary>
    [Collection("LocalDb")]
    public class MargTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "marg-" + Guid.NewGuid().ToString("N"));
        private readonly string _previous = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly Timer timer = new Timer { Interval = 200 };

        public MargTests()
        {
            Directory.CreateDirectory(Path.Combine(_root, "PririRaApp", "Input"));
            Directory.CreateDirectory(Path.Combine(_root, "PririRaApp", "Output"));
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

        private static object Call(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);

        private static T Field<T>(object target, string name) =>
            (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);

        [Fact]
        public void MargReportBecomesOneSaleAnInvoiceOnTheSalesScreen()
        {
            var company = new CompanyDL().GetAllCompanies().First(c => c.CompanyName == "Sample Traders Pvt Ltd");
            var metadata = new EntityMetadata(company, string.Empty, string.Empty, string.Empty) { TallyServerPort = "9000" };
            var fileUtility = new FileUtility();
            var uiHelper = new UIHelper(fileUtility, metadata);
            Workbook(Path.Combine(_root, "PririRaApp", "Data", "Spreadsheet", "SalesSheet.xlsx"),
                new object[] { null, null, null, null, null, null, null, null, null, "Sales", "Duties and Taxes", "Duties and Taxes", "Round Off" },
                new object[] { "RowId", "Voucher_Type", "Invoice_Date", "Invoice_Number", "Customer_Name", "Customer_GSTIN", "Place_of_Supply", "Narration", "Total", "Sales @ 18%", "CGST", "SGST", "Round Off" });

            // Marg's layout: four title rows, a two-row header (tax names over %age and Amount),
            // a section heading, then one row per invoice line; the first column is blank.
            string n = Guid.NewGuid().ToString("N").Substring(0, 6), file = Path.Combine(_root, "gstr1.xlsx");
            Workbook(file,
                new object[] { "x" }, new object[] { "Sample Traders Pvt Ltd" }, new object[] { "GSTR-1" }, new object[] { "April 2024" }, new object[] { "" },
                new object[] { null, "S.No", "Desc", "GSTIN", "Invoice Date", "Invoice No.", "Invoice Value", "Local/Central", "Invoice Type", "Taxable Amount", "CGST", null, "SGST", null, "IGST", null, "Cess" },
                new object[] { null, null, null, null, null, null, null, null, null, null, "%age", "Amount", "%age", "Amount", "%age", "Amount" },
                new object[] { null, "B2B Invoices" },
                new object[] { null, "1", "Mehta Electronics", "", "2024-04-05", "A" + n, "118", "Local", "B2B", "100", "9", "9", "9", "9", "0", "0", "0" },
                new object[] { null, "2", "Mehta Electronix", "", "2024-04-04", "B" + n, "236", "Local", "B2B", "200", "9", "18", "9", "18", "0", "0", "0" });
            var settings = new MargGSTR1DataSettings
            {
                MargFileName = file,
                MargSettingsList = new List<MargGSTR1Settings> { new MargGSTR1Settings { StateName = "Within State", TaxRate = "Tax - 18%", VoucherType = "Sales", SalesLedger = "Sales @ 18%" } },
                MargGstLedgerSettingsList = new List<MargGstLedgerSettings> { new MargGstLedgerSettings { TaxRate = "Tax - 18%", CGST = "CGST", SGST = "SGST", IGST = "IGST" } },
            };
            DataTable table;
            using (var reader = new MargGstr1FieldMappingForm(fileUtility, uiHelper, metadata, settings, new DataTable()))
                table = (DataTable)Call(reader, "GetDataTableForMargFile");
            using (var mapping = new MargGstr1FieldMappingForm(fileUtility, uiHelper, metadata, settings, table))
            {
                mapping.Show();
                Call(mapping, "btnLoad_Click", null, EventArgs.Empty);
            }
            var salesForm = Application.OpenForms.OfType<SalesForm>().Single();
            var sales = Field<List<BusinessEntity.QuickBooks.SalesEntity>>(salesForm, "SalesEntities");
            salesForm.Close();
            // One sale per invoice: its ledger and tax lines from the settings for its state and
            // rate; the misspelt customer is passed on for the sales screen to flag.
            Assert.Equal(new[] { "A" + n + " Mehta Electronics Sales @ 18% 100 CGST 9 SGST 9", "B" + n + " Mehta Electronix Sales @ 18% 200 CGST 18 SGST 18" },
                sales.Select(s => $"{s.InvoiceNumber} {s.CustomerName} {string.Join(" ", s.SalesLedgerEntities.Select(l => $"{l.SalesLedgerName} {l.Amount:0.##}"))} {string.Join(" ", s.TaxEntities.Select(t => $"{t.TaxName} {t.TaxAmount:0.##}"))}"));
            Assert.Equal(new DateTime(2024, 4, 4), sales[1].InvoiceDate);
        }
    }
}
