using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BusinessEntity;
using ClosedXML.Excel;
using DataLayer;
using JaldeTix.Helper;
using TallyServiceLayer;
using Utility;
using Xunit;

using static Tests.Screen;
namespace Tests.ECommerce
{
    /// <summary>
    /// One marketplace job run as the main window starts it: the company from the Tally stand-in,
    /// a user with the marketplace rights, a fresh application data folder (XDG_CONFIG_HOME under
    /// Mono) holding the program's base sheets, and message boxes closed as they come up.
    /// </summary>
    internal sealed class Job : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "ecom-" + Guid.NewGuid().ToString("N"));
        /// <summary>Unique per run, for voucher numbers: the stand-in's data outlives the tests.</summary>
        public readonly string Number = Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();
        /// <summary>Unique per run too, for vouchers that carry no number of their own.</summary>
        public int Amount => 1000 + Convert.ToInt32(Number.Substring(0, 3), 16);
        public readonly FileUtility FileUtility = new FileUtility();
        public readonly EntityMetadata Metadata;
        public readonly UIHelper UiHelper;
        public readonly List<string> Messages = new List<string>();
        private readonly string _previous = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        private readonly Timer _timer = new Timer { Interval = 100 };

        public Job()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Root);
            foreach (var folder in new[] { "Input", "Output" }) Directory.CreateDirectory(Path.Combine(Root, "PririRaApp", folder));
            var data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
            foreach (var file in Directory.GetFiles(data, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(Root, "PririRaApp", "Data", file.Substring(data.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            BaseDL.PortNumber = "9000";
            BaseDL.Platform = "64";
            var company = new CompanyDL().GetAllCompanies().First(c => c.CompanyName == "Sample Traders Pvt Ltd");
            Metadata = new EntityMetadata(company, string.Empty, string.Empty, string.Empty) { TallyServerPort = "9000" };
            UiHelper = new UIHelper(FileUtility, Metadata);
            var text = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic).GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            _timer.Tick += (s, e) =>
            {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    if (box.GetType().Name == "MessageBoxForm") Messages.Add((string)text.GetValue(box));
                    box.Close();
                }
            };
            _timer.Start();
        }

        public void Dispose()
        {
            _timer.Dispose();
            foreach (var form in Application.OpenForms.Cast<Form>().ToList()) form.Dispose();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _previous);
            Directory.Delete(Root, true);
        }

        /// <summary>Opens a marketplace screen as the main window does, for a user holding all rights.</summary>
        public T Open<T>() where T : Form
        {
            var user = new UserAuthorizationResult { LicenceValidTill = DateTime.Today.AddDays(30), AccessList = new List<string> { "AMAZON_TO_TALLY", "FLIPKART_TO_TALLY", "JIO_TO_TALLY", "MARG_TO_TALLY", "MEESHO_TO_TALLY", "SHOPIFY_TO_TALLY", "ZERODHA_TO_TALLY", "NAVISION_TO_TALLY", "NAVISION_SALES_TO_TALLY" } };
            var form = (T)Activator.CreateInstance(typeof(T), FileUtility, UiHelper, Metadata, user);
            form.Show();
            return form;
        }

        /// <summary>Runs a button's click handler; returns the screen it opened, failing with the messages shown when none.</summary>
        public Form Click(Form form, string button, bool opens = true)
        {
            var before = Application.OpenForms.Cast<Form>().ToList();
            Call(form, button + "_Click", form, EventArgs.Empty);
            Application.DoEvents();
            var opened = Application.OpenForms.Cast<Form>().LastOrDefault(f => !before.Contains(f) && !f.Modal);
            Assert.True(opened != null || !opens, button + ": " + string.Join(" | ", Messages));
            return opened;
        }

        /// <summary>
        /// Runs a voucher screen as the user does: verify flags one row, which the user takes out,
        /// and the rest is uploaded. Returns the flag's comment.
        /// </summary>
        public string VerifyAndUpload(Form screen, string sheetField, string numberColumn = "Invoice_Number")
        {
            var sheet = Field<Syncfusion.Windows.Forms.Spreadsheet.Spreadsheet>(screen, sheetField);
            Click(screen, "btnVerify", false);
            var flagged = Enumerable.Range(1, sheet.ActiveSheet.UsedRange.LastRow).SelectMany(r => Enumerable.Range(1, sheet.ActiveSheet.UsedRange.LastColumn).Select(c => (r, c)))
                .Where(p => sheet.ActiveSheet.Range[p.r, p.c].Comment != null).ToList();
            Assert.True(flagged.Select(p => p.r).Distinct().Count() == 1, string.Join(" | ", flagged.Select(p => $"{p.r},{p.c}: {sheet.ActiveSheet.Range[p.r, p.c].Comment.Text}").Concat(Messages)));
            var row = flagged[0].r;
            var comment = sheet.ActiveSheet.Range[flagged[0].r, flagged[0].c].Comment.Text;
            sheet.ActiveSheet.DeleteRow(row);
            Click(screen, "btnUpload", false);
            // The sheet's formatted blank rows come back as rows too; the filled ones are uploaded.
            Assert.All(Field<DataTable>(screen, "ResultDataTable").Rows.Cast<DataRow>().Where(r => r[numberColumn].ToString() != ""), r => Assert.Equal("Uploaded", r["Status"].ToString()));
            return comment;
        }


        public static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        /// <summary>
        /// Answers a questionnaire as a user fills its grids: every blank ledger or voucher type of
        /// its settings rows gets the sample company's ledger for it (and its file box the file, when given).
        /// </summary>
        public static void Answer(Form questionnaire, string file, IDictionary<string, string> answers)
        {
            if (file != null) questionnaire.Controls.Find(questionnaire.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                .Single(f => f.Name.StartsWith("txt") && f.Name.EndsWith("File")).Name, true).Single().Text = file;
            foreach (var list in questionnaire.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Where(f => f.FieldType.IsGenericType && typeof(IList).IsAssignableFrom(f.FieldType) && f.FieldType.GetGenericArguments()[0].Name.EndsWith("Settings"))
                .Select(f => (IList)f.GetValue(questionnaire)).Where(l => l != null))
                foreach (var row in list)
                    foreach (var property in row.GetType().GetProperties().Where(p => p.PropertyType == typeof(string) && answers.ContainsKey(p.Name)))
                        if (string.IsNullOrWhiteSpace((string)property.GetValue(row))) property.SetValue(row, answers[property.Name]);
        }

        public static string Workbook(string path, params object[][] rows)
        {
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

        /// <summary>The vouchers of that type the stand-in holds, as Tally's day book export lists them.</summary>
        public static string Vouchers(string type) => new BaseService("http://localhost", "9000").SendRequest(
            "<ENVELOPE><HEADER><TALLYREQUEST>Export Data</TALLYREQUEST></HEADER><BODY><EXPORTDATA><REQUESTDESC><STATICVARIABLES>" +
            $"<SVCURRENTCOMPANY>Sample Traders Pvt Ltd</SVCURRENTCOMPANY><VOUCHERTYPENAME>{type}</VOUCHERTYPENAME></STATICVARIABLES></REQUESTDESC></EXPORTDATA></BODY></ENVELOPE>");
    }
}
