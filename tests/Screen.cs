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
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly;

        private static System.Collections.Generic.IEnumerable<Type> Types(object target)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType) yield return type;
        }

        /// <summary>Runs a method of the object or its bases by name: the overload taking the given arguments, else one taking none.</summary>
        internal static object Call(object target, string method, params object[] args)
        {
            int count = args?.Length ?? 0;
            var found = Types(target).SelectMany(t => t.GetMethods(Members)).Where(m => m.Name == method && (m.GetParameters().Length == count || m.GetParameters().Length == 0))
                .OrderBy(m => m.GetParameters().Length == count ? 0 : 1).FirstOrDefault() ?? throw new MissingMethodException(target.GetType().Name, method);
            return found.Invoke(target, found.GetParameters().Length == 0 ? null : args);
        }

        /// <summary>A field of the object or its bases by name.</summary>
        internal static T Field<T>(object target, string name) =>
            (T)(Types(target).Select(t => t.GetField(name, Members)).FirstOrDefault(f => f != null) ?? throw new MissingFieldException(target.GetType().Name, name)).GetValue(target);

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
