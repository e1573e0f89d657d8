using System;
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
using Utility.Interface;

namespace Tests
{
    /// <summary>
    /// Runs screens' jobs as the main window opens them, against the Tally stand-in; the application
    /// data folder (XDG_CONFIG_HOME under Mono) is a fresh temporary folder. Subclasses belong to
    /// the "LocalDb" collection.
    /// </summary>
    public abstract class ScreenJobTests : IDisposable
    {
        protected readonly string Root = Path.Combine(Path.GetTempPath(), "screen-" + Guid.NewGuid().ToString("N"));
        protected readonly string Number = Guid.NewGuid().ToString("N").Substring(0, 6);
        private readonly string _previous = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        protected ScreenJobTests()
        {
            Directory.CreateDirectory(Root);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Root);
            // The folders the installed program brings along.
            foreach (var folder in new[] { "Input", "Output" }) Directory.CreateDirectory(Path.Combine(Root, "PririRaApp", folder));
            BaseDL.PortNumber = "9000";
            BaseDL.Platform = "64";
        }

        public virtual void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _previous);
            Directory.Delete(Root, true);
        }

        internal static string Workbook(string path, string sheetName, params object[][] rows)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var workbook = new XLWorkbook())
            {
                var sheet = workbook.AddWorksheet(sheetName);
                for (int r = 0; r < rows.Length; r++)
                    for (int c = 0; c < rows[r].Length; c++)
                        if (rows[r][c] != null) sheet.Cell(r + 1, c + 1).SetValue(rows[r][c]);
                workbook.SaveAs(path);
            }
            return path;
        }

        /// <summary>The shipped base sheet, where the screens look for it.</summary>
        protected void ShippedTemplate(string name)
        {
            var shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Spreadsheet", name);
            Directory.CreateDirectory(Path.Combine(Root, "PririRaApp", "Data", "Spreadsheet"));
            File.Copy(shipped, Path.Combine(Root, "PririRaApp", "Data", "Spreadsheet", name));
        }

        /// <summary>Opens a screen as the main window does: metadata of the Tally company, its UI helper.</summary>
        internal static (IFileUtility, UIHelper, EntityMetadata) Dependencies()
        {
            var company = new CompanyDL().GetAllCompanies().First(c => c.CompanyName == "Sample Traders Pvt Ltd");
            var metadata = new EntityMetadata(company, string.Empty, string.Empty, string.Empty) { TallyServerPort = "9000" };
            IFileUtility fileUtility = new FileUtility();
            return (fileUtility, new UIHelper(fileUtility, metadata), metadata);
        }

        internal static T Find<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        /// <summary>Answers every message box the screen shows while the action runs.</summary>
        internal static void WithDialogsAnswered(Action action)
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
        internal static string Vouchers(string type) => new BaseService("http://localhost", "9000").SendRequest(
            "<ENVELOPE><HEADER><TALLYREQUEST>Export Data</TALLYREQUEST></HEADER><BODY><EXPORTDATA><REQUESTDESC><STATICVARIABLES>" +
            $"<SVCURRENTCOMPANY>Sample Traders Pvt Ltd</SVCURRENTCOMPANY><VOUCHERTYPENAME>{type}</VOUCHERTYPENAME></STATICVARIABLES></REQUESTDESC></EXPORTDATA></BODY></ENVELOPE>");
    }
}
