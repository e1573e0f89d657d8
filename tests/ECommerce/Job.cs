using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BusinessEntity;
using JaldeTix.Helper;
using Utility;
using Xunit;

using static Tests.Screen;
namespace Tests.ECommerce
{
    /// <summary>
    /// One marketplace job run as the main window starts it: the company from the Tally stand-in,
    /// a user with the marketplace rights, a fresh application data folder, and message boxes closed as they come up.
    /// </summary>
    internal sealed class Job : AppData
    {
        /// <summary>Unique per run too, for vouchers that carry no number of their own.</summary>
        public int Amount => 1000 + Convert.ToInt32(Number.Substring(0, 3), 16);
        public readonly FileUtility FileUtility;
        public readonly EntityMetadata Metadata;
        public readonly UIHelper UiHelper;
        public readonly List<string> Messages = new List<string>();
        private readonly Timer _timer = new Timer { Interval = 100 };

        public Job()
        {
            (FileUtility, UiHelper, Metadata) = Dependencies();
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

        public override void Dispose()
        {
            _timer.Dispose();
            base.Dispose();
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



        /// <summary>
        /// Answers a questionnaire as a user fills its grids: every blank ledger or voucher type of
        /// its settings rows gets the sample company's ledger for it.
        /// </summary>
        public static void Answer(Form questionnaire, string file, IDictionary<string, string> answers)
        {
            questionnaire.Controls.Find(questionnaire.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                .Single(f => f.Name.StartsWith("txt") && f.Name.EndsWith("File")).Name, true).Single().Text = file;
            foreach (var list in questionnaire.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Where(f => f.FieldType.IsGenericType && typeof(IList).IsAssignableFrom(f.FieldType) && f.FieldType.GetGenericArguments()[0].Name.EndsWith("Settings"))
                .Select(f => (IList)f.GetValue(questionnaire)).Where(l => l != null))
                foreach (var row in list)
                    foreach (var property in row.GetType().GetProperties().Where(p => p.PropertyType == typeof(string) && answers.ContainsKey(p.Name)))
                        if (string.IsNullOrWhiteSpace((string)property.GetValue(row))) property.SetValue(row, answers[property.Name]);
        }
    }
}
