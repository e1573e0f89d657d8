using System;
using System.Collections.Generic;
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

        /// <summary>A control of the screen by name.</summary>
        internal static T Find<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        /// <summary>Runs the action with every dialog it opens closed (the one titled yesTo answered Yes); gives the titles of those dialogs.</summary>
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

        /// <summary>Runs the action while a timer closes each dialog it opens; returns the message boxes' texts.</summary>
        internal static List<string> Dismissing(Action action)
        {
            var shown = new List<string>();
            var field = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic).GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        if (box.GetType().Name == "MessageBoxForm") shown.Add((string)field.GetValue(box));
                        box.Close();
                    }
                };
                timer.Start();
                action();
                Application.DoEvents();
            }
            return shown;
        }

        /// <summary>What the main window hands a screen: the file utility, the UI helper, the metadata of the Tally stand-in's company.</summary>
        internal static (FileUtility, UIHelper, EntityMetadata) Dependencies()
        {
            var company = new CompanyDL().GetAllCompanies().First(c => c.CompanyName == "Sample Traders Pvt Ltd");
            var metadata = new EntityMetadata(company, string.Empty, string.Empty, string.Empty) { TallyServerPort = "9000" };
            var fileUtility = new FileUtility();
            return (fileUtility, new UIHelper(fileUtility, metadata), metadata);
        }

        /// <summary>The vouchers of that type the stand-in holds, as Tally's day book export lists them.</summary>
        internal static string Vouchers(string type) => new BaseService("http://localhost", "9000").SendRequest(
            "<ENVELOPE><HEADER><TALLYREQUEST>Export Data</TALLYREQUEST></HEADER><BODY><EXPORTDATA><REQUESTDESC><STATICVARIABLES>" +
            $"<SVCURRENTCOMPANY>Sample Traders Pvt Ltd</SVCURRENTCOMPANY><VOUCHERTYPENAME>{type}</VOUCHERTYPENAME></STATICVARIABLES></REQUESTDESC></EXPORTDATA></BODY></ENVELOPE>");

        /// <summary>The one voucher of that type in the stand-in's export that matches.</summary>
        internal static System.Xml.Linq.XElement Voucher(string type, Func<System.Xml.Linq.XElement, bool> match) =>
            System.Xml.Linq.XDocument.Parse(Vouchers(type)).Descendants("VOUCHER").Single(match);

        /// <summary>A workbook of one sheet holding the rows from its first row.</summary>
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
