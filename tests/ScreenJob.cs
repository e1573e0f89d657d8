using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using Syncfusion.Windows.Forms.Spreadsheet;
using Xunit;

using static Tests.Screen;
namespace Tests
{
    /// <summary>
    /// The steps the Excel to Tally screen tests share: the screen opened as the main window opens it for the Tally
    /// stand-in's company, the user's file made from the screen's base sheet, verify, upload, and the
    /// vouchers the stand-in then holds. Classes deriving from it belong in the "LocalDb" collection.
    /// </summary>
    public abstract class ScreenJob : AppData
    {
        private static readonly string BaseSheets = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Spreadsheet");

        protected static DateTime April(int day) => new DateTime(2024, 4, day);

        /// <summary>
        /// The user's file: the screen's base sheet with the rows filled in under the named columns
        /// (comma separated; "Old>New" renames a header, as the user names a ledger column), below its last row.
        /// </summary>
        protected string Sheet(string baseSheet, string columns, params object[][] rows)
        {
            var path = Path.Combine(Root, baseSheet);
            using (var workbook = new XLWorkbook(Path.Combine(BaseSheets, baseSheet)))
            {
                var sheet = workbook.Worksheet(1);
                var header = sheet.RowsUsed().First(r => r.CellsUsed().Any(c => c.GetString() == "Status"));
                int first = sheet.LastRowUsed().RowNumber() + 1;
                var names = columns.Split(',').Select(n => n.Trim().Split('>')).ToArray();
                for (int c = 0; c < names.Length; c++)
                {
                    var cell = header.CellsUsed().First(h => h.GetString() == names[c][0]);
                    if (names[c].Length > 1) cell.Value = names[c][1];
                    for (int r = 0; r < rows.Length; r++)
                        if (rows[r][c] != null) sheet.Cell(first + r, cell.Address.ColumnNumber).Value = rows[r][c];
                }
                workbook.SaveAs(path);
            }
            return path;
        }

        /// <summary>Opens the screen as the main window does and loads the file into its spreadsheet.</summary>
        protected static T Screen<T>(string spreadsheet, string file) where T : Form
        {
            var (fileUtility, uiHelper, metadata) = Dependencies();
            var form = (T)Activator.CreateInstance(typeof(T), fileUtility, uiHelper, metadata);
            Dismissing(form.Show);
            if (file != null) Field<Spreadsheet>(form, spreadsheet).Open(file);
            return form;
        }

        /// <summary>Verify as the upload runs it; the rows flagged, by sheet row, with the comment left on them.</summary>
        protected static (bool Passed, (int Row, string Comment)[] Flags) Verify(Form form, string spreadsheet)
        {
            bool passed = false;
            Dismissing(() => passed = (bool)Call(form, "PopulateResultDataTableAndValidateData", false));
            var sheet = Field<Spreadsheet>(form, spreadsheet).ActiveSheet;
            return (passed, sheet.UsedRange.Cells.Where(c => c.Comment != null).Select(c => (c.Row, c.Comment.Text)).ToArray());
        }

        /// <summary>Takes the sheet rows out, uploads the rest and gives each row's status.</summary>
        protected static string[] Upload(Form form, string spreadsheet, int removeRow, int count = 1)
        {
            Field<Spreadsheet>(form, spreadsheet).ActiveSheet.DeleteRow(removeRow, count);
            Dismissing(() => Call(form, "btnUpload_Click", form, EventArgs.Empty));
            return Field<DataTable>(form, "ResultDataTable").Rows.Cast<DataRow>().Select(r => r["Status"].ToString()).ToArray();
        }

        /// <summary>The sheet the screen writes for invoices too many for its grid: its first invoice, by header.</summary>
        protected static System.Collections.Generic.Dictionary<string, string> ImportSheetRow(Form form)
        {
            var lines = File.ReadAllLines((string)Call(form, "GenerateSheetToImportData"));
            return lines[0].Split(',').Zip(lines[1].Split(','), (h, v) => (h, v)).ToDictionary(p => p.h, p => p.v);
        }

        /// <summary>A party Tally holds, one it lacks (a typing slip), another it holds.</summary>
        protected virtual string[] Parties => null;

        /// <summary>Verifies three vouchers, the second with a party Tally lacks, uploads the others and reads them back.</summary>
        protected void Job<T>(string spreadsheet, string baseSheet, string columns, string type, Func<int, string, string, object[]> row) where T : Form
        {
            var input = Sheet(baseSheet, columns, row(1, "A" + Number, Parties[0]), row(2, "B" + Number, Parties[1]), row(3, "C" + Number, Parties[2]));
            using (var form = Screen<T>(spreadsheet, input))
            {
                var (passed, flags) = Verify(form, spreadsheet);
                Assert.False(passed);
                Assert.Equal(new[] { 4 }, flags.Select(f => f.Row).Distinct());
                Assert.Equal(new[] { "Uploaded", "Uploaded" }, Upload(form, spreadsheet, 4));
            }
            var vouchers = Vouchers(type);
            Assert.Contains("A" + Number, vouchers);
            Assert.Contains("C" + Number, vouchers);
            Assert.DoesNotContain("B" + Number, vouchers);
        }

    }
}
