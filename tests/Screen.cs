using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ClosedXML.Excel;

namespace Tests
{
    /// <summary>
    /// Works a screen as its user does: runs its private handlers, answers its message boxes, writes the file it opens.
    /// </summary>
    internal static class Screen
    {
        internal static object Call(Form form, string method, params object[] args) =>
            form.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);

        internal static T Field<T>(Form form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

        /// <summary>Runs the action with every message box it opens closed; one titled yesTo is answered Yes.</summary>
        internal static void WithDialogsAnswered(Action action, string yesTo = null)
        {
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                        if (box.Text == yesTo) box.DialogResult = DialogResult.Yes; else box.Close();
                };
                timer.Start();
                action();
            }
        }

        /// <summary>Copies a base sheet and fills its data rows from row 3; a row lists header, value, header, value...</summary>
        internal static string Input(string baseSheet, string path, params object[][] rows)
        {
            using (var workbook = new XLWorkbook(baseSheet))
            {
                var sheet = workbook.Worksheet(1);
                var headers = sheet.Row(2).CellsUsed().ToDictionary(c => c.GetString(), c => c.Address.ColumnNumber);
                for (int r = 0; r < rows.Length; r++)
                    for (int i = 0; i < rows[r].Length; i += 2)
                        sheet.Cell(r + 3, headers[(string)rows[r][i]]).Value = rows[r][i + 1];
                workbook.SaveAs(path);
            }
            return path;
        }
    }
}
