using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BusinessEntity;
using DataLayer;
using Syncfusion.Windows.Forms.Spreadsheet;

using static Tests.Screen;
namespace Tests.Migration
{
    /// <summary>
    /// What the migration tests share: a fresh application data folder holding the shipped base sheets,
    /// the screens' private parts, their message boxes answered, the Tally company and what its stand-in holds.
    /// </summary>
    public abstract class MigrationScreens : IDisposable
    {
        protected readonly string Root = Path.Combine(Path.GetTempPath(), "migration-" + Guid.NewGuid().ToString("N"));
        protected readonly string Tag = Guid.NewGuid().ToString("N").Substring(0, 6);
        private readonly string _previous = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        protected MigrationScreens()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Root);
            foreach (var folder in new[] { "Input", "Output" }) Directory.CreateDirectory(Path.Combine(Root, "PririRaApp", folder));
            var data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
            foreach (var file in Directory.GetFiles(data, "*", SearchOption.AllDirectories))
            {
                var copy = Path.Combine(Root, "PririRaApp", "Data", file.Substring(data.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            BaseDL.PortNumber = "9000";
            BaseDL.Platform = "64";
        }

        public void Dispose()
        {
            WithDialogsAnswered(() => Application.OpenForms.Cast<Form>().ToList().ForEach(f => f.Close()));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _previous);
            Directory.Delete(Root, true);
        }

        internal static object Click(object form, string handler) => Call(form, handler, null, EventArgs.Empty);

        /// <summary>Runs the action with every message box it opens closed (the one titled yesTo answered Yes); gives the titles of those boxes.</summary>
        internal static List<string> WithDialogsAnswered(Action action, string yesTo = null)
        {
            var titles = new List<string>();
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f =>
                {
                    titles.Add(f.Text);
                    if (f.Text == yesTo) f.DialogResult = DialogResult.Yes; else f.Close();
                });
                timer.Start();
                action();
            }
            return titles;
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
